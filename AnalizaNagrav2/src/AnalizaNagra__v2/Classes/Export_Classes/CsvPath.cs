namespace AnalizaNagrań_v2.Classes.Export_Classes
{
    public class CsvPath
    {
        public static string GetCsvPath()
        {
            // An open dialog is used, so only an existing CSV can be chosen; cancelling returns
            // null.
            System.Windows.Forms.OpenFileDialog saveFileDialog = new System.Windows.Forms.OpenFileDialog();
            saveFileDialog.Filter = "Csv File(*.csv)| *.csv";
            saveFileDialog.FilterIndex = 1;
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return saveFileDialog.FileName;
            }

            return null;
        }
    }
}
