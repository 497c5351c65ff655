/*
 * Runs the main window of a tool that marks action times against a playing video. Each time
 * command takes the player position and appends a row whose end and duration come from the
 * previous row. A 200 ms timer moves the position bar and highlights the row that covers the
 * current position. The constructor links the grid to the shared actions collection, loads
 * settings and shortcuts before binding commands, and makes sure the data folder and SQLite
 * database exist; Window_Loaded then checks the licence and offers updates. Opening a table
 * reloads the actions, and saving writes CSV and stores the table-to-video link in SQLite.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using AnalizaNagrań.Classes.Data_Classes;
using AnalizaNagrań.Classes.Export_Classes;
using AnalizaNagrań.Classes.Licensing_Classes;
using AnalizaNagrań.Classes.Table_Classes;
using AnalizaNagrań.Classes.Update_Classes;
using AnalizaNagrań.Windows;
using AnalizaNagrań_v2.Classes;
using AnalizaNagrań_v2.Classes.Data_Classes;
using AnalizaNagrań_v2.Classes.Export_Classes;
using AnalizaNagrań_v2.Classes.KeyboardShortcutClasses;
using AnalizaNagrań_v2.Classes.KeyboardShortcutClasses.Commands;
using AnalizaNagrań_v2.Classes.Licensing_classes;
using AnalizaNagrań_v2.KeyboardShortcutClasses;
using AnalizaNagrań_v2.Windows;
using RecnetFileList;

namespace AnalizaNagrań_v2
{
    /// <summary>
    /// Logika interakcji dla klasy MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Shared by the grid and the loaders. Each action added here is subscribed to
        /// Action_PropertyChanged, so editing it marks the file unsaved.
        /// </summary>
        private readonly ObservableCollection<Action> actions = new ObservableCollection<Action>();
        private readonly SaveFileInfo saveFileInfo = new SaveFileInfo();
        /// <summary>
        /// Seeks default to 5 and 30 seconds; LoadSettings in the constructor may replace these
        /// values.
        /// </summary>
        private readonly PreserveSettings preserveSettings = new PreserveSettings { ForwardLength = 5, FastForwardLength = 30 };
        /// <summary>
        /// Default keys used before LoadShortcuts runs. BindCommands builds its gestures from these
        /// values, so they must be loaded before it is called.
        /// </summary>
        private readonly CommandKeys cmdKeys = new CommandKeys { TimeCmdKey = Key.F5, TimeStopCmdKey = Key.F6 };
        private readonly RecentMenu recentMenu = new RecentMenu("Recent.txt");
        /// <summary>
        /// Ticks on the UI thread every 200 ms to keep the position bar and the row highlight in
        /// step with playback.
        /// </summary>
        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };
        /// <summary>
        /// Keeps the highlighted row and the grid's original RowBackground, so the previous row can
        /// be given its colour back.
        /// </summary>
        private readonly RowToHighlight rowToHighlight;
        /// <summary>
        /// True only while timer_Tick writes the position bar, so positionBar_ValueChanged does not
        /// seek the player to the value it just reported.
        /// </summary>
        private bool isTimerUpdate;

        /// <summary>
        /// The open handlers clear this before a load, and the loader sets it on success. AfterOpen
        /// records the path and reopens the video only while it is true.
        /// </summary>
        public bool isValidFile;

        public MainWindow()
        {
            InitializeComponent();
            timeTable.ItemsSource = actions;
            // Reads the grid's RowBackground, so it must run after InitializeComponent.
            rowToHighlight = new RowToHighlight(timeTable.RowBackground);

            preserveSettings.LoadSettings();
            preserveSettings.LoadShortcuts(cmdKeys);
            BindCommands();

            recentMenu.ReadRecentFile();
            recentMenu.UpdateRecentMenu(recentMenuItem);

            // CreateDirectory does nothing if the folder already exists, so this is harmless on
            // every start.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Analiza Nagran"));
            if (!SqliteDataAccess.IsCreated())
            {
                SqliteDataAccess.CreateDataBase();
            }

            timer.Tick += timer_Tick;
            timer.Start();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            new InitializePlayer().InitializePlayerProperties();

            string key = PreserveSerialKey.ReadSerialKey();
            // Both IsActivated and CheckExpireDate must pass. A key that throws
            // InvalidDataException during these checks counts as not activated.
            try
            {
                Activation.Activated = Activation.IsActivated(key) && Activation.CheckExpireDate(key);
            }
            catch (InvalidDataException)
            {
                Activation.Activated = false;
            }
            if (!Activation.Activated)
            {
                ShowActivationWindow();
            }
            // Runs whether or not the dialog was shown, so the title and trial flag always match
            // the final activation result.
            UpdateLicenceState();

            Update update = new Update(saveFileInfo.AppVersion);
            // The dialog is skipped when the newest version is the one stored as postponed.
            // Settings are saved after the dialog closes because the dialog receives
            // preserveSettings and may change them.
            if (update.CheckForUpdate() && update.NewVersion != preserveSettings.PostponeVersion)
            {
                new UpdateWindow(update, preserveSettings) { Owner = this }.ShowDialog();
                preserveSettings.SaveSettings();
            }
        }

        #region Licence

        private void ShowActivationWindow()
        {
            // An InvalidDataException from the activation dialog leaves the app not activated and
            // does not abort Window_Loaded.
            try
            {
                new ActivationWindow().ShowDialog();
            }
            catch (InvalidDataException)
            {
                Activation.Activated = false;
            }
        }

        private void UpdateLicenceState()
        {
            // Keeps the save info, the trial flag and the window title in step with
            // Activation.Activated after each activation attempt.
            saveFileInfo.IsActivated = Activation.Activated;
            preserveSettings.IsTrial = !Activation.Activated;
            saveFileInfo.ChangeWindowTitle(this);
        }

        private void activateMenuItem_Click(object sender, RoutedEventArgs e)
        {
            ShowActivationWindow();
            UpdateLicenceState();
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each command getter adds a gesture on every read, so each is read once here. A null
        /// command (a refused key) is left unbound.
        /// </summary>
        private void BindCommands()
        {
            TimeCommands timeCommands = new TimeCommands(cmdKeys);
            PreviewCommands previewCommands = new PreviewCommands();

            // Both time commands append an action; TimeStop also switches the player to Paused
            // through the state-label helper.
            AddBinding(timeCommands.TimeCmd, (s, e) => AddAction());
            AddBinding(timeCommands.TimeStopCmd, (s, e) =>
            {
                AddAction();
                UpdatePlayerState.UpdatePlayerStateLabel(player, stateLabel, UpdatePlayerState.StateOptions.Paused, speedSlider);
            });
            // Both short seeks use ForwardLength and do nothing while the grid's edit handlers
            // have CellEditing.IsEdited set.
            AddBinding(previewCommands.Forward, (s, e) => { if (!CellEditing.IsEdited) Seek(preserveSettings.ForwardLength); });
            AddBinding(previewCommands.Backward, (s, e) => { if (!CellEditing.IsEdited) Seek(-preserveSettings.ForwardLength); });
            AddBinding(new SaveFileCommand().SaveFile, (s, e) => SaveFile());
        }

        private void AddBinding(RoutedCommand command, ExecutedRoutedEventHandler executed)
        {
            if (command != null)
            {
                CommandBindings.Add(new CommandBinding(command, executed));
            }
        }

        private void AddAction()
        {
            // UpdateTable.AddData refreshes the items, which is not allowed while a row is edited.
            timeTable.CommitEdit(DataGridEditingUnit.Row, true);

            // The new row ends at the player position, and its duration is measured from the
            // previous row's end. Example: a previous end of 00:01:05 and a position of 00:01:20
            // give end 00:01:20 and duration 00:00:15. With no rows, or an unparsable previous
            // end, the start is zero, so the duration equals the end.
            TimeSpan end = player.Position;
            TimeSpan previousEnd;
            if (actions.Count == 0 || !TimeSpan.TryParse(actions[actions.Count - 1].Koniec_Akcji, out previousEnd))
            {
                previousEnd = TimeSpan.Zero;
            }

            // The Id is the 1-based row number. Times are written as hh:mm:ss, so fractions of a
            // second are dropped.
            Action action = new Action(actions.Count + 1, "", false, false, false,
                                       end.ToString(@"hh\:mm\:ss"), (end - previousEnd).ToString(@"hh\:mm\:ss"));
            action.PropertyChanged += Action_PropertyChanged;
            actions.Add(action);
            // Adding an action raises no property change, so the handler is called directly to
            // mark the file unsaved and retitle the window.
            Action_PropertyChanged(action, new PropertyChangedEventArgs(null));

            UpdateTable.AddData(timeTable, actions.Count - 1);
        }

        /// <summary>
        /// Public so the file loaders can subscribe the actions they create. Any change, whatever
        /// its property name, clears the saved flag.
        /// </summary>
        public void Action_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            saveFileInfo.IsSaved = false;
            saveFileInfo.ChangeWindowTitle(this);
        }

        private void timeTable_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            CellEditing.IsEdited = true;
        }

        private void timeTable_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            CellEditing.IsEdited = false;
        }

        #endregion

        #region Player

        private void openVideoMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Uri mediaPath = MediaPath.GetMediaPath();
            if (mediaPath != null)
            {
                OpenVideo(mediaPath);
            }
        }

        private void OpenVideo(Uri mediaPath)
        {
            player.Source = mediaPath;
            // With LoadedBehavior Manual the media opens on the first Play or Pause.
            player.Pause();
        }

        private void player_MediaOpened(object sender, RoutedEventArgs e)
        {
            // The bar's range becomes the video length in seconds, so bar values map directly to
            // player positions.
            positionBar.Maximum = player.NaturalDuration.TimeSpan.TotalSeconds;
            UpdatePlayerState.UpdatePlayerStateLabel(player, stateLabel, UpdatePlayerState.StateOptions.Media_ready, speedSlider);
            TrialCheck.CheckIfTrial(player, 180);
        }

        private void playButton_Click(object sender, RoutedEventArgs e)
        {
            UpdatePlayerState.UpdatePlayerStateLabel(player, stateLabel, UpdatePlayerState.StateOptions.Playing, speedSlider);
        }

        private void pauseButton_Click(object sender, RoutedEventArgs e)
        {
            UpdatePlayerState.UpdatePlayerStateLabel(player, stateLabel, UpdatePlayerState.StateOptions.Paused, speedSlider);
        }

        private void stopButton_Click(object sender, RoutedEventArgs e)
        {
            UpdatePlayerState.UpdatePlayerStateLabel(player, stateLabel, UpdatePlayerState.StateOptions.Stopped, speedSlider);
        }

        private void fastBackwardButton_Click(object sender, RoutedEventArgs e)
        {
            Seek(-preserveSettings.FastForwardLength);
        }

        private void fastForwardButton_Click(object sender, RoutedEventArgs e)
        {
            Seek(preserveSettings.FastForwardLength);
        }

        private void Seek(int seconds)
        {
            // The result is clamped at zero: from 00:00:03, a backward seek of 5 lands at 0, not
            // at -2.
            player.Position = TimeSpan.FromSeconds(Math.Max(0, player.Position.TotalSeconds + seconds));
        }

        private void speedSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            player.SpeedRatio = e.NewValue;
        }

        private void volumeSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            player.Volume = e.NewValue;
        }

        private void positionBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Only user moves of the bar seek. Writes from the timer are filtered out, and nothing
            // seeks before a video is set.
            if (!isTimerUpdate && player.Source != null)
            {
                player.Position = TimeSpan.FromSeconds(e.NewValue);
            }
        }

        public void ResetPositionBar()
        {
            // If a video is loaded, this also seeks the player to the start, because isTimerUpdate
            // is false here.
            positionBar.Value = 0;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // NaturalDuration has no time span until the media opens, so nothing is synced before
            // that.
            if (player.Source != null && player.NaturalDuration.HasTimeSpan)
            {
                isTimerUpdate = true;
                positionBar.Value = player.Position.TotalSeconds;
                isTimerUpdate = false;
                HighlightRow(player.Position);
            }
        }

        /// <summary>
        /// Highlights the row whose action, from its end less its duration to its end, holds the
        /// position, and restores the previous one.
        /// </summary>
        private void HighlightRow(TimeSpan position)
        {
            DataGridRow row = null;
            foreach (Action action in actions)
            {
                // Bounds are inclusive and the first match wins. At a shared boundary, such as
                // 00:01:05 ending one row and starting the next, the earlier row is highlighted.
                // Rows whose times don't parse are skipped.
                if (TimeSpan.TryParse(action.Koniec_Akcji, out TimeSpan end) && TimeSpan.TryParse(action.Czas_Trwania, out TimeSpan duration)
                    && position <= end && position >= end - duration)
                {
                    // ContainerFromItem gives null for a row that has no generated container, and
                    // the highlight is then cleared.
                    row = (DataGridRow)timeTable.ItemContainerGenerator.ContainerFromItem(action);
                    break;
                }
            }

            // Backgrounds change only when the matching row changes, so repeated ticks on the same
            // row do nothing.
            if (row != rowToHighlight.Row)
            {
                rowToHighlight.RestoreBackground();
                rowToHighlight.Row = row;
                if (row != null)
                {
                    row.Background = Brushes.LightSkyBlue;
                }
            }
        }

        #endregion

        #region Files

        private void openFileMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Cleared first, so a cancelled or failed load cannot be taken as valid by AfterOpen.
            isValidFile = false;
            AfterOpen(FromFile.LoadFile(actions, saveFileInfo));
        }

        private void recentMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // A recent item only records its path in RecentMenu; its Click then bubbles up here.
            string path = recentMenu.MenuItemPath;
            recentMenu.MenuItemPath = null;
            if (path != null)
            {
                isValidFile = false;
                // Only an exact lower-case .csv extension is read as CSV; every other path goes to
                // the Excel reader.
                if (Path.GetExtension(path) == ".csv")
                {
                    FromCsv.LoadCsv(path, actions, saveFileInfo);
                }
                else
                {
                    FromExcel.LoadWorkbook(path, actions, saveFileInfo);
                }
                AfterOpen(path);
            }
        }

        private void AfterOpen(string path)
        {
            // The video is reopened only when SQLite holds a link for this table path and that
            // file still exists.
            if (path != null && isValidFile)
            {
                AddToRecent(path);
                string videoPath = SqliteDataAccess.GetRelation(path);
                if (videoPath != null && File.Exists(videoPath))
                {
                    OpenVideo(new Uri(videoPath));
                }
            }
        }

        private void saveMenuItem_Click(object sender, RoutedEventArgs e)
        {
            SaveFile();
        }

        private void SaveFile()
        {
            UpdateColumnHeaders.UpdateColumnHeadersText(timeTable);
            // Headers are refreshed before the CSV is written, so the saved file carries the
            // current header text.
            ToCsv.SaveToCsv(timeTable, saveFileInfo, actions);

            string path = saveFileInfo.SaveFilePath;
            // A null SaveFilePath after ToCsv means no path was written, and nothing is recorded.
            if (path != null)
            {
                // An existing link is kept, so a table keeps the video it was first saved with.
                if (player.Source != null && SqliteDataAccess.GetRelation(path) == null)
                {
                    SqliteDataAccess.SaveRelation(new FileRelation(path, player.Source.LocalPath));
                }
                AddToRecent(path);
            }
        }

        private void AddToRecent(string path)
        {
            // The list is updated, written to disk and then rebuilt as a menu, in that order.
            recentMenu.UpdateRecentList(path);
            recentMenu.UpdateRecentFile();
            recentMenu.UpdateRecentMenu(recentMenuItem);
        }

        #endregion

        #region Settings

        private void settingsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            new Settings(preserveSettings) { Owner = this }.ShowDialog();
            // Settings are saved after the dialog closes, however it was closed.
            preserveSettings.SaveSettings();
        }

        private void shortcutsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            new KeyboardShortcuts(cmdKeys) { Owner = this }.ShowDialog();
            // OK clears every command binding; Cancel leaves them as they were.
            if (CommandBindings.Count == 0)
            {
                preserveSettings.SaveShortcutSettings(cmdKeys);
                // Rebinding reads cmdKeys again, which the dialog may have changed.
                BindCommands();
            }
        }

        #endregion
    }
}
