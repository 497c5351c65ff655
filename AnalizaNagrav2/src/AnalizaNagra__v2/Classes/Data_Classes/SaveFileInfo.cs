/*
 * Holds the state of the open file and builds the main window title from it. The IsSaved and
 * IsActivated setters also rewrite the SaveText and TrialText parts of the title.
 * ChangeWindowTitle must therefore be called after those setters for the change to show. The title
 * joins the app title, version, trial text, file name and save text with single spaces.
 */
using System;

namespace AnalizaNagrań_v2.Classes.Data_Classes
{
    public class SaveFileInfo
    {
        private bool _isActivated;
        private bool _isSaved;
        
        public string SaveFilePath { get; set; }

        public string FileName { get; set; }
        public string AppTitle { get; set; }
        public string AppVersion { get; set; }
        public string TrialText { get; set; }
        public string SaveText { get; set; }
        public bool IsSaved
        {
            set
            {
                _isSaved = value;
                if(_isSaved)
                {
                    SaveText = "(Zapisano)";
                }
                else
                {
                    SaveText = "";
                }
            }
            get
            {
                return _isSaved;
            }
        }
        public bool IsActivated
        {
            set
            {
                _isActivated = value;
                if(_isActivated)
                {
                    TrialText = "";
                }
                else
                {
                    TrialText = "Wersja Demonstracyjna";
                }
            }
            get
            {
                return _isActivated;
            }
        }
        public enum SaveMethods
        {
            excel,
            csv
        }

        /// <summary>
        /// SaveFilePath starts null, which ToCsv reads as no file chosen yet, so the first save
        /// opens a dialog. FileName, TrialText and SaveText stay null until set, and concatenation
        /// treats null as empty.
        /// </summary>
        public SaveFileInfo()
        {
            SaveFilePath = null;
            AppTitle = "Analiza Nagrań";
            AppVersion = "2.2.1";
        }

        public void ChangeWindowTitle(MainWindow window)
        {
            // Trim only removes outer spaces, so empty middle parts leave doubled spaces, e.g.
            // empty TrialText gives "Analiza Nagrań 2.2.1  data.csv".
            window.Title = (AppTitle + " " + AppVersion + " " + TrialText + " " + FileName + " " + SaveText).Trim();
        }

        
    }
}
