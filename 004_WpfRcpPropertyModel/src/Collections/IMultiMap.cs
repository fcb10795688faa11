using System.Collections.Generic;

namespace WpfRcp.PropertyModel.Collections
{
    /// <summary>
    /// A map that holds a list of values under each key.
    /// </summary>
    public interface IMultiMap<TKey, TValue>
    {
        bool ContainsKey(TKey key);

        IList<TValue> this[TKey key] { get; }

        /// <summary>
        /// Appends the value to the key's list, creating the list on first use.
        /// </summary>
        void Add(TKey key, TValue value);
    }
}
