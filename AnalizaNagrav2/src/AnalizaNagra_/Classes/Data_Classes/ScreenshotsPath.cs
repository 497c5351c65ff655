/*
 * Holds one settable path string, with no default or validation.
 */
namespace AnalizaNagrań.Classes.Data_Classes
{
    public class ScreenshotsPath
    {
        public string Path { get; set; }
    }

}
