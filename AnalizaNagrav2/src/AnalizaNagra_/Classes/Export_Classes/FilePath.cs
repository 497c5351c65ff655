/*
 * Shows a modal open-file dialog limited to .xlsx and .csv files and returns the chosen full path,
 * or null if the user cancels.
 */
using System.Windows.Forms;

namespace AnalizaNagrań.Classes.Export_Classes
{
    public class FilePath
    {
        public static string GetFilePath()
        {
            OpenFileDialog openFile = new OpenFileDialog();

            openFile.Filter = "All Files|*.xlsx;*.csv| Microsoft Excel Workbook (*.xlsx)|*.xlsx| Csv File(*.csv)| *.csv";

            // FilterIndex is 1-based, so this selects the combined entry.
            openFile.FilterIndex = 1;

            if (openFile.ShowDialog() == DialogResult.OK)
            {
                return openFile.FileName;

            }
            else
            {
                return null;
            }

        }
    }
}
