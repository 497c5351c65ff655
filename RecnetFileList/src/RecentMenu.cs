/*
 * Fills a WPF menu with one item per recent path, followed by a separator and a clear item.
 * Clicking a path stores it in MenuItemPath for the caller to read. Clicking clear empties the
 * list, saves the empty file and rebuilds the same menu.
 */
using System.IO;
using System.Windows.Controls;

namespace RecnetFileList
{
    public class RecentMenu : RecentFile
    {
        public string MenuItemPath { get; set; }

        public void UpdateRecentMenu(MenuItem recentMenu)
        {
            // The menu is cleared first so that repeated calls rebuild it instead of adding
            // duplicate items.
            recentMenu.Items.Clear();

            foreach (var r in RecentList)
            {
                MenuItem newItem = new MenuItem()
                { Header = r.Path };
                newItem.Click += NewMenuItem_Click;

                recentMenu.Items.Add(newItem);
            }

            recentMenu.Items.Add(new Separator());

            var wyczyscButton = new MenuItem() { Header = "Wyczyść" };
            wyczyscButton.Click += WyczyscButton_Click;

            recentMenu.Items.Add(wyczyscButton);
        }

        private void WyczyscButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The clear item's parent is the menu filled by UpdateRecentMenu, so it can be rebuilt
            // in place.
            MenuItem recentMenu = (MenuItem)(sender as MenuItem).Parent;

            MenuItemPath = null;
            RecentList.Clear();
            UpdateRecentFile();
            UpdateRecentMenu(recentMenu);
        }

        private void NewMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The header holds the path string set in UpdateRecentMenu.
            MenuItemPath = (sender as MenuItem).Header.ToString(); 
        }

        public RecentMenu(string fileName) : base(fileName)
        {
        }
    }
}
