/*
 * Saves the grid as CSV. It selects all cells, copies them with headers through the system
 * clipboard, and reads back the clipboard's comma-separated text. If SaveFileInfo already has a
 * path, that file is overwritten; otherwise a save dialog asks for one and the info records it.
 * After writing the text as UTF-8, the info is marked saved and the window title refreshed.
 */
using AnalizaNagrań_v2.Classes.Data_Classes;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static AnalizaNagrań_v2.Classes.Data_Classes.SaveFileInfo;

namespace AnalizaNagrań_v2.Classes.Export_Classes
{
    public class ToCsv
    {
        public static void SaveToCsv(DataGrid dataGrid, SaveFileInfo saveFileInfo, ObservableCollection<Action> actions)
        {
            dataGrid.SelectAllCells();
            dataGrid.ClipboardCopyMode = DataGridClipboardCopyMode.IncludeHeader;
            ApplicationCommands.Copy.Execute(null, dataGrid);
            dataGrid.UnselectAllCells();
            // The CSV text is the grid's own clipboard format, including its quoting, which is
            // what FromCsv's split and unquote steps read back.
            String result = (string)Clipboard.GetData(DataFormats.CommaSeparatedValue);

            string saveFilePath = saveFileInfo.SaveFilePath;

            MainWindow window = (MainWindow)Application.Current.Windows[0];

            //If saveFilePath files already exists then overwrite it else save as new file
            if (saveFilePath == null)
            {
                // A cancelled dialog returns null, so the write below is skipped and SaveFilePath
                // stays null, and the next save asks again.
                saveFilePath = GetFileName(); //Show Dialog to chose file name
                saveFileInfo.SaveFilePath = saveFilePath;
                saveFileInfo.FileName = Path.GetFileName(saveFilePath);
                saveFileInfo.ChangeWindowTitle(window);
            }
          
            //Call saveToFileMethod with given parameters
            if (saveFilePath != null)
            {
                File.WriteAllText(saveFilePath, result, Encoding.UTF8);
                saveFileInfo.IsSaved = true;
                saveFileInfo.ChangeWindowTitle(window);
            }
        }

        //Method to get file name (path) to save file
        static string GetFileName()
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Filter = "Csv File (*.csv)|*.csv";
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // A path with no dot gets .csv added, e.g. C:\data\report becomes
                // C:\data\report.csv.
                if (saveFileDialog.FileName.Contains("."))
                {
                    return saveFileDialog.FileName;
                }
                else
                {
                    return (saveFileDialog.FileName + ".csv");
                }
            }

            return null;
        }
    }
}
