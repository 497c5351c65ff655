/*
 * Persists a serial key as the first line of serial.txt in the application-data folder and reads
 * it back, returning null when the file does not exist.
 */
using System.IO;

namespace AnalizaNagrań.Classes.Licensing_Classes
{
    public class PreserveSerialKey
    {
        private static readonly string AppData = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Analiza Nagran");
        private static readonly string AppDataFile = System.IO.Path.Combine(AppData, "serial.txt");

        private static bool CheckKeyStorage()
        {
            return File.Exists(AppDataFile);
        }
        public static void SaveSerialKey(string serialKey)
        {
            // The check looks at the file, not the folder; creating a folder that already exists
            // does nothing, and the writer overwrites any previous key.
            if (!CheckKeyStorage())
            {
                Directory.CreateDirectory(AppData);
            }
            using (StreamWriter writer = new StreamWriter(AppDataFile))
            {
                writer.WriteLine(serialKey);

            }
        }

        public static string ReadSerialKey()
        {
            if (!CheckKeyStorage())
            {
                return null;
            }
            using (StreamReader reader = new StreamReader(AppDataFile))
            {
                // Only the first line is returned; an empty file gives null.
                return reader.ReadLine();
            }
        }
    }
}
