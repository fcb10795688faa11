using System.Collections.Generic;
using System.Collections.Specialized;

namespace WpfRcp.Core.Services.Commands
{
    /// <summary>
    /// Tabs are looked up by name. ContainsItemWithName allows a check before using the indexer or
    /// adding.
    /// </summary>
    public interface IMenuItemTabCollection : IEnumerable<IMenuTab>, INotifyCollectionChanged
    {
        IMenuTab this[string name] { get; }

        /// <summary>
        /// Adds the specified item to the end of the collection.
        /// </summary>
        /// <param name="item">The item.</param>
        void Add(IMenuTab tab);

        /// <summary>
        /// Determines whether the current collection has an item of the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        bool ContainsItemWithName(string name);
    }
}
