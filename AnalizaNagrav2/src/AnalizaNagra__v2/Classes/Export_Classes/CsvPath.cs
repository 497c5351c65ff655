/*
 * Shows an open-file dialog filtered to .csv files and returns the chosen path. Cancelling or
 * closing the dialog returns null, which FromCsv.LoadCsv takes as nothing to load.
 */
namespace AnalizaNagrań_v2.Classes.Export_Classes
{
    public class CsvPath
    {
        public static string GetCsvPath()
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "Csv File(*.csv)| *.csv";
            openFileDialog.FilterIndex = 1;
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return openFileDialog.FileName;
            }

            return null;
        }
    }
}
