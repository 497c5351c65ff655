/*
 * Lets the user pick the short and long step lengths held in PreserveSettings from fixed lists,
 * preselected with the current values. OK writes both choices back and closes; Cancel or closing
 * the window leaves the settings untouched.
 */
using AnalizaNagrań_v2.Classes.KeyboardShortcutClasses;
using System;
using System.Windows;
using System.Windows.Controls;

namespace AnalizaNagrań.Windows
{
    /// <summary>
    /// Logika interakcji dla klasy Settings.xaml
    /// </summary>
    public partial class Settings : Window
    {
        private PreserveSettings _preserveSettings;
        public Settings(PreserveSettings preserveSettings)
        {
            InitializeComponent();
            _preserveSettings = preserveSettings;
            InitializeComboBoxes();
        }

        private void InitializeComboBoxes()
        {
            forwardComboBox.ItemsSource = new byte[] { 1, 2, 3, 4, 5 };
            fastForwardComboBox.ItemsSource = new byte[] { 10, 15, 20, 25, 30 };
            forwardComboBox.SelectedItem = _preserveSettings.ForwardLength;
            fastForwardComboBox.SelectedItem = _preserveSettings.FastForwardLength;

        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Convert.ToByte turns a null selection into 0, so an empty combo box stores 0.
            _preserveSettings.ForwardLength = Convert.ToByte(forwardComboBox.SelectedItem);
            _preserveSettings.FastForwardLength = Convert.ToByte(fastForwardComboBox.SelectedItem);
            Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
