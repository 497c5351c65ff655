/*
 * Copies the text typed into TextBoxes inside a DataGrid's column headers into the Header of the
 * matching columns. It finds the header presenter depth-first, then gathers every TextBox below it
 * into the shared static list, which must be cleared before each gathering because results
 * accumulate there.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace AnalizaNagrań.Classes.Export_Classes
{
    public static class UpdateColumnHeaders
    {
        private static List<TextBox> childs = new List<TextBox>();

        /// <summary>
        /// Depth-first search that returns the first descendant of type T, or null when none
        /// exists.
        /// </summary>
        private static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        private static List<TextBox> GetVisualChilds<T>(Visual parent) where T : Visual
        {
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    // The recursive call adds to the same static list, so its return value is not
                    // needed; a match's own children are not searched.
                    GetVisualChilds<T>(v);
                }
                if (child != null)
                {
                    childs.Add(child as TextBox);
                }
            }
            return childs;
        }


        public static void UpdateColumnHeadersText(DataGrid dataGrid)
        {
            childs.Clear();
            List<TextBox> textBoxes = GetVisualChilds<TextBox>(GetVisualChild<DataGridColumnHeadersPresenter>(dataGrid));
            for (int i = 0; i < textBoxes.Count; i++)
            {
                // TextBoxes map in visual-tree order starting at column 8, so the first goes to
                // column 8 and the third to column 10; columns 0–7 keep their headers.
                dataGrid.Columns[i + 8].Header = textBoxes[i].Text;
            }
        }
    }
}
