/*
 * Keeps an in-memory list of recently used paths ordered most recent first. Each update either
 * inserts a new entry at the front or moves an existing one there with a fresh timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RecnetFileList
{
    public class Recent
    {
        public List<FileSource> RecentList { get; set; }

        /// <summary>
        /// Paths are matched with exact, case-sensitive string equality, so "C:\a" and "c:\a"
        /// become separate entries.
        /// </summary>
        public void UpdateRecentList(string path)
        {

            // The query is deferred and runs each time FirstOrDefault is called on it.
            var filteredList = RecentList.Where(r => r.Path == path);

            if (filteredList.FirstOrDefault() == null)
            {
                AddNewPath(path);
            }
            else
            {
                UpdatePathPosition(path, filteredList);
            }
        }

        private void AddNewPath(string path)
        {
            RecentList.Insert(0, new FileSource { Path = path, EnterDate = DateTime.Now });
        }

        private void UpdatePathPosition(string path, IEnumerable<FileSource> filteredList)
        {
            // The query runs before Remove, so it finds the existing entry; only that first match
            // is removed, leaving any later duplicates.
            RecentList.Remove(filteredList.FirstOrDefault());
            RecentList.Insert(0, new FileSource { Path = path, EnterDate = DateTime.Now });
        }
        public Recent()
        {
            RecentList = new List<FileSource>();
        }
    }
}
