/*
 * Yields the visual items of a named context menu, optionally built through a named factory.
 */
using System.Collections;

namespace WpfRcp.Core.Services.Commands
{
    public interface IContextMenuItemProvider
    {
        IEnumerable GetVisualItems(string name);
        IEnumerable GetVisualItems(string name, string factoryName);
    }
}
