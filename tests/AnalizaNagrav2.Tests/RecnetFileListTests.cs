/*
 * Tests the recent-files list. A repeated path is moved to the front rather than added twice, so
 * the list runs newest first. A list written to Recent.txt by one RecentFile is read back by a new
 * instance in the same order.
 */
using System.Linq;
using RecnetFileList;
using Xunit;

namespace AnalizaNagrav2.Tests
{
    public class RecentTests
    {
        [Fact]
        public void UpdateRecentList_MovesARepeatedPathToTheFront()
        {
            var recent = new Recent();

            recent.UpdateRecentList("a.csv");
            recent.UpdateRecentList("b.csv");
            // a.csv is added again after b.csv, so it returns to the front and still appears only
            // once.
            recent.UpdateRecentList("a.csv");

            Assert.Equal(new[] { "a.csv", "b.csv" }, recent.RecentList.Select(r => r.Path));
        }

        [Fact]
        public void RecentFile_IsReadBackInOrder()
        {
            var saved = new RecentFile("Recent.txt");
            saved.UpdateRecentList("/data/stary.csv");
            saved.UpdateRecentList("/data/nowy.xlsx");
            saved.UpdateRecentFile();

            var read = new RecentFile("Recent.txt");
            read.ReadRecentFile();

            Assert.Equal(new[] { "/data/nowy.xlsx", "/data/stary.csv" }, read.RecentList.Select(r => r.Path));
        }
    }
}
