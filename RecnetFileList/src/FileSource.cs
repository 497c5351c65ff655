/*
 * Holds one recent-list entry: a file path and when it was entered.
 */
using System;

namespace RecnetFileList
{
    public class FileSource
    {
        public string Path { get; set; }
        public DateTime EnterDate { get; set; }
    }
}
