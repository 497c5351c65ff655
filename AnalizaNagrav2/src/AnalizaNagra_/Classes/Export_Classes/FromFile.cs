/*
 * Asks the user for a file, fills the given action collection and save info from it, and returns
 * the chosen path.
 */
using AnalizaNagrań_v2;
using AnalizaNagrań_v2.Classes.Data_Classes;
using AnalizaNagrań_v2.Classes.Export_Classes;
using System.Collections.ObjectModel;
using System.IO;

namespace AnalizaNagrań.Classes.Export_Classes
{
    public class FromFile
    {
        public static string LoadFile(ObservableCollection<Action> actions, SaveFileInfo saveFileInfo)
        {
            string path = FilePath.GetFilePath();
            // Only the exact extension ".csv" goes to the CSV loader; every other path, .xlsx
            // included, goes to the workbook loader.
            if (Path.GetExtension(path) == ".csv")
            {

                FromCsv.LoadCsv(path, actions, saveFileInfo);
            }
            else
            {
                FromExcel.LoadWorkbook(path, actions, saveFileInfo);
            }
            return path;
        }
    }
}
