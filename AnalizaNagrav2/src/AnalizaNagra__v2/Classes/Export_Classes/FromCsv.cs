/*
 * Reads a CSV file saved by ToCsv back into the shared actions collection behind the main window's
 * grid. Each data line becomes an Action hooked to the window's property-changed handler. The
 * header line, whose first field is "Id", supplies the headers of grid columns 8 to 11. On success
 * the SaveFileInfo gets the new path and name, is marked unsaved and the title is refreshed. On
 * most failures the earlier rows are put back, and columns 8 to 11 are resized either way.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using static AnalizaNagrań_v2.Classes.Data_Classes.SaveFileInfo;
using Microsoft.Win32;
using AnalizaNagrań_v2.Classes.Data_Classes;
using System.Collections.ObjectModel;

namespace AnalizaNagrań_v2.Classes.Export_Classes
{
    public class FromCsv
    {
        public static void LoadCsv(string path, ObservableCollection<Action> actions, SaveFileInfo saveFileInfo)
        {
            if(!string.IsNullOrEmpty(path))
            {
                // Taken before the collection is cleared, so a line that fails part way through
                // the file can restore the rows that were shown before.
                ObservableCollection<Action> actionsBackup = new ObservableCollection<Action>(); //copy for restore if fails to read file

                foreach(Action action in actions)
                {
                    actionsBackup.Add(action);
                }
                MainWindow mainWindow = (MainWindow)Application.Current.MainWindow;

                try
                {
                    using (var reader = new StreamReader(path))
                    {
                        // Cleared only once the reader has opened, so a file that cannot be opened
                        // leaves the collection as it was.
                        actions.Clear();

                        string line;

                        bool va = false;
                        bool m1 = false;
                        bool m2 = false;

                        while ((line = reader.ReadLine()) != null)
                        {
                            // Splits only on commas outside quotes and unquotes each field the way the
                            // grid's CSV copy quotes it, with "" standing for one ".
                            var values = Regex.Split(line, ",(?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)") //zapisujemy dane do tabeli stringów
                                .Select(v => v.Length > 1 && v.StartsWith("\"") && v.EndsWith("\"") ? v.Substring(1, v.Length - 2).Replace("\"\"", "\"") : v).ToArray();

                            // Every non-header line needs at least twelve fields and a whole
                            // number in the first. A shorter line or a non-number throws, which
                            // sends control to the catch that restores the backup. The three flag
                            // fields count as true only when they are exactly "True".
                            if (values[0] != "Id")
                            {

                                va = values[2] == "True";
                                m1 = values[3] == "True";
                                m2 = values[4] == "True";
                                Action action = new Action(Convert.ToInt32(values[0]), values[1], va, m1, m2
                                                    , values[5], values[6], values[7], values[8], values[9], values[10], values[11]);
                                action.PropertyChanged += mainWindow.Action_PropertyChanged;
                                //dodajemy do dataGrid
                                actions.Add(action);
                                
                            }
                            else
                            {
                                // Header fields 8 to 11 become the grid's column headers, so names
                                // given to those columns survive a save and load.
                                mainWindow.timeTable.Columns[8].Header = values[8];
                                mainWindow.timeTable.Columns[9].Header = values[9];
                                mainWindow.timeTable.Columns[10].Header = values[10];
                                mainWindow.timeTable.Columns[11].Header = values[11];

                            }
                        }
                    }

                    // Reached only after every line has been read. IsSaved false empties SaveText,
                    // so the title shows the file name without the saved marker.
                    saveFileInfo.SaveFilePath = path;
                    saveFileInfo.FileName = System.IO.Path.GetFileName(path);
                    saveFileInfo.IsSaved = false;
                    saveFileInfo.ChangeWindowTitle(mainWindow);
                    mainWindow.isValidFile = true;
                }
                catch(Exception e)
                {
                    // For this one HResult only a message is shown, and isValidFile and the
                    // collection are left as they are. Every other exception restores the backup
                    // rows and sets isValidFile to false.
                    if(e.HResult == -2147024864)
                    {
                        MessageBox.Show(e.Message + " Zamknij plik i spróbuj ponownie.", "Błąd odczytu");
                    }
                    else
                    {
                        actions.Clear();
                        foreach (Action action in actionsBackup) //copy actionsBackup into actions
                        {
                            actions.Add(action);
                        }
                        mainWindow.isValidFile = false;
                        MessageBox.Show(e.Message + " Plik, który próbujesz otworzyć, ma inną strukturę niż pliki zapisane w programie. Upewnij się, że wybrałeś poprawny plik.", "Błąd odczytu");

                    }
                }
                //autosize columns
                for (int i = 8; i <= 11; i++)
                {
                    // Setting SizeToCells and then Auto changes the width value twice. This makes
                    // the grid measure these columns again against the newly loaded cells and
                    // headers.
                    mainWindow.timeTable.Columns[i].Width = new DataGridLength(1, DataGridLengthUnitType.SizeToCells);
                    mainWindow.timeTable.Columns[i].Width = new DataGridLength(1, DataGridLengthUnitType.Auto);
                }
            }
            
        }
    }
}
