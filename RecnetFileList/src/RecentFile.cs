/*
 * Saves the recent list to a tab-separated text file in the roaming application-data settings
 * folder and loads it back. The constructor makes sure the folder and file exist. UpdateRecentFile
 * overwrites the whole file from RecentList. ReadRecentFile appends the file's entries to
 * RecentList in file order.
 */
using System;
using System.IO;

namespace RecnetFileList
{
    public class RecentFile : Recent
    {
        private static string _recentFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Analiza Nagran") + "\\Settings";
        private static string _recentFileName = "Recent.txt";
        private string _recentFilePath;

        public RecentFile(string fileName)
        {

            // The file name is a static field, so each new instance replaces the name held by all
            // instances.
            _recentFileName = fileName;
            // Any `file:\` text is stripped from the folder path before the file name is appended.
            _recentFilePath = Path.Combine(_recentFolderPath.Replace(@"file:\", ""), _recentFileName);

            if (!File.Exists(_recentFilePath))
            {
                Directory.CreateDirectory(_recentFolderPath);

                // The empty file is created and its stream disposed at once, so the handle is
                // closed before later reads or writes.
                using (File.Create(_recentFilePath))
                {
                }
            }
        }

        /// <summary>
        /// Metoda zapisuje plik recent do pliku w appdata/roaming
        /// </summary>
        public void UpdateRecentFile()
        {
            // This constructor overwrites the file, so it holds exactly the current list, most
            // recent entry first.
            using (StreamWriter sw = new StreamWriter(_recentFilePath))
            {
                foreach (FileSource recent in RecentList)
                {
                    // Add some text to the file.
                    sw.WriteLine("{0}\t{1}", recent.Path, recent.EnterDate);
                }
            }
        }

        /// <summary>
        /// Metoda czyta plik recent z folderu appdata/roaming i zapisuje do listy
        /// </summary>
        public void ReadRecentFile()
        {
            // Open the file to read from.
            if (File.Exists(_recentFilePath))
            {
                // Entries are appended rather than replacing the list, so calling this twice
                // duplicates every entry.
                using (StreamReader sr = new StreamReader(_recentFilePath))
                {
                    while (sr.Peek() >= 0)
                    {
                        var linia = sr.ReadLine();
                        // Reading stops at the first empty line, and any lines after it are
                        // ignored.
                        if (string.IsNullOrEmpty(linia)) return;

                        var splited = linia.Split('\t');

                        var recentPath = splited[0];
                        // A line without a tab makes splited[1] throw, and an unreadable date
                        // makes Parse throw.
                        var date = DateTime.Parse(splited[1]);

                        RecentList.Add(new FileSource { EnterDate = date, Path = recentPath });
                    }
                }
            }
        }
    }
}
