/*
 * Remembers one DataGrid row together with the brush to put back, so a highlight can be undone;
 * RestoreBackground does nothing until Row has been set.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace AnalizaNagrań.Classes.Table_Classes
{
    public class RowToHighlight
    {
        public DataGridRow Row { get; set; }

        public Brush DefaultBrush { get; set; }

        public RowToHighlight(Brush defaultBrush)
        {
            DefaultBrush = defaultBrush;
        }

        public void RestoreBackground()
        {
            if (Row != null)
            {
                Row.Background = DefaultBrush;
            }
        }
    }
}
