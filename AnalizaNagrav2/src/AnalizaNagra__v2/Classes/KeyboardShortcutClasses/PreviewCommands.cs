/*
 * Supplies two routed commands, Forward on the Right arrow key and Backward on the Left arrow key,
 * both without modifiers. Each getter adds its key gesture to the command every time it runs and
 * returns the same instance. If adding throws, the error is shown in a message box and the getter
 * returns null, leaving a binding without a command. A setter replaces the command, and the next
 * read adds the gesture to the new one.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace AnalizaNagrań_v2.Classes.KeyboardShortcutClasses
{
    public class PreviewCommands
    {
        private RoutedCommand _forward = new RoutedCommand();
        public RoutedCommand Forward
        {
            get
            {
                try
                {
                    _forward.InputGestures.Add(new KeyGesture(Key.Right, ModifierKeys.None));
                    return _forward;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Błąd przypisania. " + e.Message, "Błąd");
                    return null;
                }
            }
            set
            {
                _forward = value;
            }
        }

        private RoutedCommand _backward = new RoutedCommand();
        public RoutedCommand Backward
        {
            get
            {
                try
                {
                    _backward.InputGestures.Add(new KeyGesture(Key.Left, ModifierKeys.None));
                    return _backward;
                }
                catch (Exception e)
                {
                    MessageBox.Show("Błąd przypisania. " + e.Message, "Błąd");
                    return null;
                }
            }
            set
            {
                _backward = value;
            }
        }
    }
}
