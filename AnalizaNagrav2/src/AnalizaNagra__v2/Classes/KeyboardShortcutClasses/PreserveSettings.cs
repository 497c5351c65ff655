/*
 * Persists playback settings and the two keyboard shortcuts as tab-separated text lines in two
 * files under the user's roaming application data folder. Each save rewrites its whole file. Each
 * load reads its file line by line, takes the first field as a label and copies the remaining
 * fields into properties or into a CommandKeys instance supplied by the caller. When the file is
 * missing, loading does nothing, so values set earlier stay unchanged.
 */
using System;
using System.IO;
using System.Windows.Input;
using AnalizaNagrań_v2.KeyboardShortcutClasses;
using AnalizaNagrań.Classes.Licensing_Classes;

namespace AnalizaNagrań_v2.Classes.KeyboardShortcutClasses
{
    public class PreserveSettings
    {
        private static string _settingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                                          @"Analiza Nagran\Settings");
        /// <summary>
        /// These instance fields use static fields declared below them. This works because static
        /// initialization finishes before any instance is constructed.
        /// </summary>
        private string _shortcutsFilePath = Path.Combine(_settingsPath, _shortcutsFileName);
        private string _settingsFilePath = Path.Combine(_settingsPath, _settingsFileName);

        private static string _shortcutsFileName = "Shortcuts.txt";
        private static string _settingsFileName = "Settings.txt";

        #region Settings
              
        public string PostponeVersion { get; set; }
        public bool IsTrial { get; set; }
        public byte ForwardLength { get; set; }
        public byte FastForwardLength { get; set; }

        public void SaveSettings()
        {
            // Directory.CreateDirectory returns without error when the folder already exists, so
            // the folder is guaranteed to exist before the writer opens the file.
            if (!File.Exists(_settingsPath)) { Directory.CreateDirectory(_settingsPath); }

            using (StreamWriter sw = new StreamWriter(_settingsFilePath))
            {
                // Each line is a label, a tab and the value, for example "ForwardLength:" followed
                // by a tab and 5. LoadSettings matches these exact labels, including the colon.
                sw.WriteLine("{0}\t{1}", "Postpone version:", PostponeVersion);
                sw.WriteLine("{0}\t{1}", "IsTrial:", IsTrial);     
                sw.WriteLine("{0}\t{1}", "ForwardLength:", ForwardLength);
                sw.WriteLine("{0}\t{1}", "FastForwardLength:", FastForwardLength);
            }
        }

        public void LoadSettings()
        {
            if (File.Exists(_settingsFilePath))
            {
                using (StreamReader sr = new StreamReader(_settingsFilePath))
                {
                    string[] attributes;

                    // Reads until the end of the stream. Lines may appear in any order, and
                    // unrecognized labels are skipped.
                    while (sr.Peek() >= 0)
                    {
                        attributes = sr.ReadLine().Split('\t');
                        if (attributes[0] == "Postpone version:")
                        {
                            PostponeVersion = attributes[1];
                        } else if (attributes[0] == "IsTrial:")
                        {
                            // SaveSettings writes the bool as True or False, which bool.Parse
                            // accepts.
                            IsTrial = bool.Parse(attributes[1]);
                        } else if (attributes[0] == "ForwardLength:")
                        {
                            // Values above 255 throw OverflowException, because the property is a
                            // byte.
                            ForwardLength = Convert.ToByte(attributes[1]);
                        } else if (attributes[0] == "FastForwardLength:")
                        {
                            FastForwardLength = Convert.ToByte(attributes[1]);
                        }
                    }
                }
            }
        }
        #endregion

        #region Shortcuts

        public void SaveShortcutSettings(CommandKeys keys)
        {
            if (!File.Exists(_settingsPath)) { Directory.CreateDirectory(_settingsPath); }

            using (var sw = new StreamWriter(_shortcutsFilePath))
            {
                // The line order is name, modifier, key, for example "time", Control, T. Several
                // modifiers are written as a comma-separated list, which Enum.Parse in
                // LoadShortcuts accepts.
                sw.WriteLine("{0}\t{1}\t{2}", "time", keys.TimeMdfKey, keys.TimeCmdKey);
                sw.WriteLine("{0}\t{1}\t{2}", "timeStop", keys.TimeStopMdfKeys, keys.TimeStopCmdKey);
            }
        }

        public void LoadShortcuts(CommandKeys keys)
        {
            if (File.Exists(_shortcutsFilePath))
            {                
                using (StreamReader sr = new StreamReader(_shortcutsFilePath))
                {
                    string[] attributes;

                    while (sr.Peek() >= 0)
                    {
                        attributes = sr.ReadLine().Split('\t');
                        // Every line whose first field is not "time" is treated as the timeStop
                        // line.
                        if (attributes[0] == "time")
                        {
                            keys.TimeCmdKey = (Key)Enum.Parse(typeof(Key), attributes[2]);
                            keys.TimeMdfKey = (ModifierKeys)Enum.Parse(typeof(ModifierKeys), attributes[1]);
                        }
                        else
                        {
                            keys.TimeStopCmdKey = (Key)Enum.Parse(typeof(Key), attributes[2]);
                            keys.TimeStopMdfKeys = (ModifierKeys)Enum.Parse(typeof(ModifierKeys), attributes[1]);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
