/*
 * Offers the newer version held by the Update object. Yes opens the download page in the default
 * browser and ends the whole process with exit code 0; No closes the window and, if the box is
 * ticked, stores that version as PostponeVersion.
 */
using AnalizaNagrań.Classes.Update_Classes;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace AnalizaNagrań.Windows
{
    public partial class UpdateWindow : Window
    {
        public UpdateWindow(Update update, AnalizaNagrań_v2.Classes.KeyboardShortcutClasses.PreserveSettings preserveSettings)
        {
            InitializeComponent();
            updateTextBlock.Text = String.Format("Dostępna jest wersja {0} oprogramowania. Czy chcesz pobrać nową wersję", update.NewVersion);
            _update = update;
            _updateSettings = preserveSettings;
        }

        private AnalizaNagrań_v2.Classes.KeyboardShortcutClasses.PreserveSettings _updateSettings;

        private Update _update;

        private void yesButton_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://vendor.example/analiza-nagran-aktualizacja/");
            Environment.Exit(0);
        }

        private void noButton_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so comparing with true treats an indeterminate box as
            // unchecked.
            if (true == dontNotifyCheckBox.IsChecked)
            {

                _updateSettings.PostponeVersion = _update.NewVersion;
            }
            Close();
        }
    }
}
