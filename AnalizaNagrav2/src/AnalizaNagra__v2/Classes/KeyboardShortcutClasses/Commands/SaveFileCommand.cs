/*
 * Supplies a routed command bound to Ctrl+S. Each read of SaveFile adds another Ctrl+S gesture to
 * the same command, so repeated reads stack duplicate gestures. If adding throws, a message box
 * shows the error and the getter returns null.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace AnalizaNagrań_v2.Classes.KeyboardShortcutClasses.Commands
{
    class SaveFileCommand
    {
        private RoutedCommand _saveFile = new RoutedCommand();
        public RoutedCommand SaveFile
        {
            get
            {
                try
                {
                    _saveFile.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control));
                    return _saveFile;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Błąd przypisania. " + e.Message, "Błąd");
                    return null;
                }
            }

            set
            {
                _saveFile = value;
            }
        }
    }
}
