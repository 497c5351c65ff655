/*
 * Holds two shortcuts, each a key plus modifiers. One instance is shared by reference: the
 * shortcut dialog edits it and PreserveSettings saves and loads it.
 */
using System.Windows.Input;

    namespace AnalizaNagrań_v2.KeyboardShortcutClasses
    {
        public class CommandKeys
        {
            private Key _timeCmdKey;
            private Key _timeStopCmdKey;
            /// <summary>
            /// ModifierKeys is a flags enum, so each modifier field can hold several modifiers
            /// combined.
            /// </summary>
            private ModifierKeys _timeMdfKey;
            private ModifierKeys _timeStopMdfKey;

            public Key TimeCmdKey
            {
                get => _timeCmdKey;
                set => _timeCmdKey = value;
            }

            public ModifierKeys TimeMdfKey
            {
                get => _timeMdfKey;
                set => _timeMdfKey = value;
            }

            public Key TimeStopCmdKey
            {
                get => _timeStopCmdKey;
                set => _timeStopCmdKey = value;
            }

            public ModifierKeys TimeStopMdfKeys
            {
                get => _timeStopMdfKey;
                set => _timeStopMdfKey = value;
            }
        }
    }
