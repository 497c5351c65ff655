/*
 * Replaces the table's actions with rows from the first worksheet of an Excel workbook, and
 * restores the previous rows if reading fails. Each used row is read as 12 formatted cell texts. A
 * row whose first cell is "Id" supplies the headers of grid columns 8 to 11; any other row becomes
 * an Action subscribed to the main window's change handler. On success it clears SaveFilePath,
 * marks the file unsaved and sets isValidFile, which MainWindow.AfterOpen requires before it
 * records the path.
 */
using System;
using System.Linq;
using System.Windows;
using AnalizaNagrań_v2.Classes.Data_Classes;
using System.Collections.ObjectModel;
using ClosedXML.Excel;

namespace AnalizaNagrań_v2.Classes.Export_Classes
{
    public class FromExcel
    {
        public static void LoadWorkbook(string path, ObservableCollection<Action> actions, SaveFileInfo saveFileInfo)
        {
            // A null or empty path does nothing and leaves isValidFile as the caller set it.
            if (!string.IsNullOrEmpty(path))
            {
                ObservableCollection<Action> actionsBackup = new ObservableCollection<Action>(actions); //copy for restore if fails to read file
                MainWindow mainWindow = (MainWindow)Application.Current.MainWindow;

                try
                {
                    using (var workbook = new XLWorkbook(path))
                    {
                        // Cleared only after the workbook has opened, so a file that can't be
                        // opened leaves the rows untouched. A failure partway through reading is
                        // undone in the catch.
                        actions.Clear();

                        foreach (IXLRow row in workbook.Worksheet(1).RowsUsed())
                        {
                            // Cells are read as the text they show, the same 12 columns that FromCsv reads.
                            var values = Enumerable.Range(1, 12).Select(i => row.Cell(i).GetFormattedString()).ToArray();

                            if (values[0] != "Id")
                            {
                                // The first cell must convert to an integer or the whole load
                                // fails. Each flag is true only for the text True, in any letter
                                // case, and false for anything else.
                                Action action = new Action(Convert.ToInt32(values[0]), values[1],
                                                    values[2].Equals("True", StringComparison.OrdinalIgnoreCase),
                                                    values[3].Equals("True", StringComparison.OrdinalIgnoreCase),
                                                    values[4].Equals("True", StringComparison.OrdinalIgnoreCase),
                                                    values[5], values[6], values[7], values[8], values[9], values[10], values[11]);
                                action.PropertyChanged += mainWindow.Action_PropertyChanged;
                                actions.Add(action);
                            }
                            else
                            {
                                // In the header row, cells 9 to 12 name the grid columns at
                                // indexes 8 to 11.
                                for (int i = 8; i <= 11; i++)
                                {
                                    mainWindow.timeTable.Columns[i].Header = values[i];
                                }
                            }
                        }
                    }

                    // ToCsv writes CSV text to SaveFilePath, so the next save asks for a .csv name.
                    saveFileInfo.SaveFilePath = null;
                    saveFileInfo.FileName = System.IO.Path.GetFileName(path);
                    saveFileInfo.IsSaved = false;
                    saveFileInfo.ChangeWindowTitle(mainWindow);
                    mainWindow.isValidFile = true;
                }
                catch (Exception e)
                {
                    actions.Clear();
                    // The backup holds the same Action objects, so the restored rows keep their
                    // change subscriptions.
                    foreach (Action action in actionsBackup)
                    {
                        actions.Add(action);
                    }
                    mainWindow.isValidFile = false;
                    MessageBox.Show(e.Message + " Plik, który próbujesz otworzyć, ma inną strukturę niż pliki zapisane w programie. Upewnij się, że wybrałeś poprawny plik.", "Błąd odczytu");
                }
            }
        }
    }
}
