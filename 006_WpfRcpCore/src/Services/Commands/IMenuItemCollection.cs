/*
 * An observable collection of menu items that is indexed and searched by name, and that raises
 * INotifyCollectionChanged when it changes.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace WpfRcp.Core.Services.Commands
{
    public interface IMenuItemCollection : IEnumerable<IMenuItem>, INotifyCollectionChanged
    {
        IMenuItem this[string name] { get; }

        void Add(IMenuItem item);
        bool ContainsItemWithName(string name);
        void UpdatePendingItems();
    }
}
