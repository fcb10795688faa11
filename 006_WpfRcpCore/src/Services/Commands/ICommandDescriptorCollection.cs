using System.Collections.Generic;
using System.Collections.Specialized;
using WpfRcp.Core.Common;

namespace WpfRcp.Core.Services.Commands
{
    /// <summary>
    /// Command descriptors are looked up through an indexer keyed by path, while
    /// ContainsItemWithName checks by name.
    /// </summary>
    public interface ICommandDescriptorCollection : IEnumerable<ICommandDescriptor>, INotifyCollectionChanged
    {
        ICommandDescriptor this[string path] { get; }

        /// <summary>
        /// Adds the specified item to the end of the collection.
        /// </summary>
        /// <param name="item">The item.</param>
        void Add(ICommandDescriptor item);

        /// <summary>
        /// Determines whether the current collection has an item of the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        bool ContainsItemWithName(string name);

        /// <summary>
        /// Processes items that are still pending.
        /// </summary>
        void UpdatePendingItems();
    }
}
