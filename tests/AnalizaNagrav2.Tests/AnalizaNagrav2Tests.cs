/*
 * xUnit tests for the update check against a MySQL version table, and for saving and reading back
 * settings, shortcuts and the serial key. They also cover the SQLite table-to-video links and how
 * an Action normalises its end time. The update test sets the shared version table through the AN
 * connection string and empties it again in finally. Some first assertions, such as no saved
 * serial key or no database yet, hold only when the application's stored files are fresh.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Input;
using AnalizaNagrań.Classes.Data_Classes;
using AnalizaNagrań.Classes.Licensing_Classes;
using AnalizaNagrań.Classes.Update_Classes;
using AnalizaNagrań_v2.Classes.KeyboardShortcutClasses;
using AnalizaNagrań_v2.KeyboardShortcutClasses;
using MySql.Data.MySqlClient;
using Xunit;

namespace AnalizaNagrav2.Tests
{
    public class UpdateTests
    {
        private static void Execute(string sql)
        {
            // Opens a new connection for each statement; used only to put the version table into a
            // known state.
            using (var cn = new MySqlConnection(ConfigurationManager.ConnectionStrings["AN"].ConnectionString))
            {
                cn.Open();
                new MySqlCommand(sql, cn).ExecuteNonQuery();
            }
        }

        [Fact]
        public void CheckForUpdate_ComparesTheVersionRow()
        {
            Execute("DELETE FROM version");
            // With the table empty, no update is reported.
            Assert.False(new Update("2.2.1").CheckForUpdate());

            Execute("INSERT INTO version (parameter, number) VALUES ('version', '2.3.0')");
            try
            {
                // Version 2.2.1 against the stored 2.3.0 reports an update and exposes 2.3.0,
                // while 2.3.0 itself reports none.
                var update = new Update("2.2.1");
                Assert.True(update.CheckForUpdate());
                Assert.Equal("2.3.0", update.NewVersion);
                var current = new Update("2.3.0");
                Assert.False(current.CheckForUpdate());
                Assert.False(current.IsUpdateAvailable);
            }
            finally
            {
                Execute("DELETE FROM version");
            }
        }
    }

    public class LocalFileTests
    {
        [Fact]
        public void Settings_AreReadBackByANewInstance()
        {
            // A separate, fresh instance must get back every value written by another instance.
            new PreserveSettings { PostponeVersion = "2.3.0", IsTrial = true, ForwardLength = 3, FastForwardLength = 25 }.SaveSettings();

            var loaded = new PreserveSettings();
            loaded.LoadSettings();

            Assert.Equal("2.3.0", loaded.PostponeVersion);
            Assert.True(loaded.IsTrial);
            Assert.Equal(3, loaded.ForwardLength);
            Assert.Equal(25, loaded.FastForwardLength);
        }

        [Fact]
        public void Shortcuts_WithCombinedModifiers_AreReadBack()
        {
            // Modifiers combined with | must survive the round trip, not only single flags.
            new PreserveSettings().SaveShortcutSettings(new CommandKeys
            {
                TimeCmdKey = Key.F5,
                TimeMdfKey = ModifierKeys.Control | ModifierKeys.Shift,
                TimeStopCmdKey = Key.T,
                TimeStopMdfKeys = ModifierKeys.Alt
            });

            var keys = new CommandKeys();
            new PreserveSettings().LoadShortcuts(keys);

            Assert.Equal(Key.F5, keys.TimeCmdKey);
            Assert.Equal(ModifierKeys.Control | ModifierKeys.Shift, keys.TimeMdfKey);
            Assert.Equal(Key.T, keys.TimeStopCmdKey);
            Assert.Equal(ModifierKeys.Alt, keys.TimeStopMdfKeys);
        }

        [Fact]
        public void SerialKey_IsNullUntilSaved()
        {
            // Holds only before any key has been saved to this store.
            Assert.Null(PreserveSerialKey.ReadSerialKey());

            PreserveSerialKey.SaveSerialKey("ABCD-1234");

            Assert.Equal("ABCD-1234", PreserveSerialKey.ReadSerialKey());
        }

        [Fact]
        public void Relations_AreSavedAndFoundByTableFile()
        {
            Assert.False(SqliteDataAccess.IsCreated());

            // The folder is created before the database, in the same order as MainWindow's
            // constructor.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Analiza Nagran"));
            SqliteDataAccess.CreateDataBase();
            SqliteDataAccess.SaveRelation(new FileRelation("/data/mecz.csv", "/data/mecz.mp4"));

            Assert.True(SqliteDataAccess.IsCreated());
            Assert.Equal("/data/mecz.mp4", SqliteDataAccess.GetRelation("/data/mecz.csv"));
            // A table path with no saved link yields null.
            Assert.Null(SqliteDataAccess.GetRelation("/data/inny.csv"));
        }
    }

    public class ActionTests
    {
        [Fact]
        public void KoniecAkcji_KeepsOnlyHhMmSs()
        {
            var action = new Action(1, "Podanie", false, false, false, "00:01:05", "00:00:10");

            // The loose text 1:5 is expected to read back as 00:01:05.
            action.Koniec_Akcji = "1:5";

            Assert.Equal("00:01:05", action.Koniec_Akcji);
        }
    }
}
