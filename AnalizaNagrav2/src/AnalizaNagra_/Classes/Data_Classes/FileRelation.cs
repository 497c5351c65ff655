/*
 * Pairs a data file path with a video path; the constructor takes the file path first.
 */
namespace AnalizaNagrań.Classes.Data_Classes
{
    public class FileRelation
    {
        public string VideoPath { get; set; }
        public string FilePath { get; set; }

        public FileRelation(string filePath, string videoPath)
        {
            VideoPath = videoPath;
            FilePath = filePath;
        }
    }
}
