/*
 * Supplies two routed commands whose key gestures come from the CommandKeys object given at
 * construction. Each getter builds a KeyGesture from the current keys, adds it to the command and
 * returns it; if WPF rejects the combination, such as a letter key with no modifier, it shows an
 * error and returns null.
 */
using AnalizaNagrań_v2.KeyboardShortcutClasses;
using System.Windows;
using System.Windows.Input;

namespace AnalizaNagrań_v2
{
    public class TimeCommands
    {
        private RoutedCommand _timeCmd = new RoutedCommand();
        private RoutedCommand _timeStopCmd = new RoutedCommand();
        private CommandKeys _cmdKeys;

        public RoutedCommand TimeCmd
        {
            get
            {
                try
                {
                    // Every read adds another gesture to the same command, so reading twice binds
                    // the keys twice; keys changed in CommandKeys take effect on the next read.
                    _timeCmd.InputGestures.Add(new KeyGesture(_cmdKeys.TimeCmdKey, _cmdKeys.TimeMdfKey));
                    return _timeCmd;
                }
                catch
                {
                    MessageBox.Show("Wybrana kombinacja klawiszy dla Zrzutu czasu jest niedozwolona", "Błąd");

                    return null;


                }
            }
            set => _timeCmd = value;
        }
        public RoutedCommand TimeStopCmd
        {
            get
            {
                try
                {
                    _timeStopCmd.InputGestures.Add(new KeyGesture(_cmdKeys.TimeStopCmdKey, _cmdKeys.TimeStopMdfKeys));
                    return _timeStopCmd;
                }
                catch
                {
                    MessageBox.Show("Wybrana kombinacja klawiszy dla Zrzutu czasu i zatrzymania jest niedozwolona", "Błąd");
                    return null;

                }
            }
            set => _timeStopCmd = value;
        }

        public TimeCommands(CommandKeys cmdKeys)
        {
            _cmdKeys = cmdKeys;
        }
    }
}
