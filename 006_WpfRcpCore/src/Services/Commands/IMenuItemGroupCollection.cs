using System.Collections.Generic;
using System.Collections.Specialized;
using WpfRcp.Core.Common;

namespace WpfRcp.Core.Services.Commands
{
    /// <summary>
    /// Groups are looked up by name. ContainsItemWithName allows a check before using the indexer
    /// or adding.
    /// </summary>
    public interface IMenuItemGroupCollection : IEnumerable<IMenuItemGroup>, INotifyCollectionChanged
    {
        IMenuItemGroup this[string name] { get; }

        /// <summary>
        /// Adds the specified item to the end of the collection.
        /// </summary>
        /// <param name="item">The item.</param>
        void Add(IMenuItemGroup group);

        /// <summary>
        /// Determines whether the current collection has an item of the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        bool ContainsItemWithName(string name);
    }
}
