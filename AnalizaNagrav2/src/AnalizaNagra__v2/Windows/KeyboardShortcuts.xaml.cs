/*
 * Dialog for editing the shortcuts in a CommandKeys instance. Combo boxes list every Key and
 * ModifierKeys value and preselect the current ones. OK parses the chosen text back into the same
 * instance, so the caller sees the changes without any return value. Cancel leaves the instance
 * untouched.
 */
using System;
using System.Windows.Input;
using System.Windows;
using AnalizaNagrań_v2.KeyboardShortcutClasses;

namespace AnalizaNagrań_v2.Windows
{
    /// <summary>
    /// Interaction logic for KeyboardShortcuts.xaml
    /// </summary>
    public partial class KeyboardShortcuts : Window
    {
        private CommandKeys _cmdKeys;

        public KeyboardShortcuts(CommandKeys commandKeys)
        {
            InitializeComponent();
            // This must be assigned before InitializeComboBoxes, which reads it to preselect the
            // current values.
            _cmdKeys = commandKeys;
            InitializeComboBoxes();
        }

        private void InitializeComboBoxes()
        {
            timeKeyComboBox.ItemsSource = Enum.GetValues(typeof(Key));
            timeMdfComboBox.ItemsSource = Enum.GetValues(typeof(ModifierKeys));
            timeStopComboBox.ItemsSource = Enum.GetValues(typeof(Key));
            timeStopMdfComboBox.ItemsSource = Enum.GetValues(typeof(ModifierKeys));

            timeKeyComboBox.SelectedItem = _cmdKeys.TimeCmdKey;
            timeMdfComboBox.SelectedItem = _cmdKeys.TimeMdfKey;
            timeStopComboBox.SelectedItem = _cmdKeys.TimeStopCmdKey;
            timeStopMdfComboBox.SelectedItem = _cmdKeys.TimeStopMdfKeys;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // The combo text is an enum name, so Enum.Parse maps it straight back to the value.
            _cmdKeys.TimeCmdKey = (Key)Enum.Parse(typeof(Key), timeKeyComboBox.Text);
            _cmdKeys.TimeMdfKey = (ModifierKeys)Enum.Parse(typeof(ModifierKeys), timeMdfComboBox.Text);
            _cmdKeys.TimeStopCmdKey = (Key)Enum.Parse(typeof(Key), timeStopComboBox.Text);
            _cmdKeys.TimeStopMdfKeys = (ModifierKeys)Enum.Parse(typeof(ModifierKeys), timeStopMdfComboBox.Text);

            MainWindow mainWindow = (MainWindow)Application.Current.MainWindow;
            
            // This removes every command binding on the main window, not only the ones for these
            // shortcuts.
            mainWindow.CommandBindings.Clear();
            Close();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
