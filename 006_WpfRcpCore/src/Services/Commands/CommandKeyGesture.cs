/*
 * Holds a key and its modifier keys for a command, set only by the constructors; the one-argument
 * constructor uses ModifierKeys.None.
 */
using System.Windows.Input;

namespace WpfRcp.Core.Services.Commands
{
    /// <summary>
    /// A key, with modifiers, that runs a command.
    /// </summary>
    public class CommandKeyGesture
    {
        public CommandKeyGesture(Key key)
            : this(key, ModifierKeys.None)
        {
        }

        public CommandKeyGesture(Key key, ModifierKeys modifierKey)
        {
            Key = key;
            ModifierKey = modifierKey;
        }

        public Key Key { get; private set; }

        public ModifierKeys ModifierKey { get; private set; }
    }
}
