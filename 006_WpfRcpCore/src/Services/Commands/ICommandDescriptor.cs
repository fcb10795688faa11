/*
 * Binds a WPF ICommand to a name and a category, and holds the key gestures for it.
 */
using System.Collections.Generic;
using System.Windows.Input;
using WpfRcp.Core.Common;

namespace WpfRcp.Core.Services.Commands
{
    public interface ICommandDescriptor : INameBasedItem
    {
        ICommand Command { get; }
        ICommandCategory Category { get;}
        IList<CommandKeyGesture> KeyGestures { get; }

        /// <summary>
        /// Its ICommandDescriptor return type lets gesture calls be chained.
        /// </summary>
        ICommandDescriptor AddGesture(CommandKeyGesture gesture);
    }
}
