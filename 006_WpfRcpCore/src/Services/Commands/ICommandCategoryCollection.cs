using System.Collections.Generic;
using System.Collections.Specialized;
using WpfRcp.Core.Common;

namespace WpfRcp.Core.Services.Commands
{
    /// <summary>
    /// Categories are looked up by name. ContainsItemWithName allows a check before using the
    /// indexer.
    /// </summary>
    public interface ICommandCategoryCollection : IEnumerable<ICommandCategory>, INotifyCollectionChanged
    {
        ICommandCategory this[string name] { get; }

        /// <summary>
        /// Adds the specified item to the end of the collection.
        /// </summary>
        /// <param name="item">The item.</param>
        void Add(ICommandCategory category);

        /// <summary>
        /// Determines whether the current collection has an item of the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        bool ContainsItemWithName(string name);
    }
}
