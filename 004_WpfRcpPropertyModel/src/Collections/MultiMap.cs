/*
 * Maps each key to a list of values. The list is created on a key's first Add, so a key is present
 * only once it holds a value; duplicates and insertion order are kept.
 */
using System.Collections.Generic;

namespace WpfRcp.PropertyModel.Collections
{
    /// <summary>
    /// Dictionary based <see cref="IMultiMap{TKey,TValue}"/>.
    /// </summary>
    public class MultiMap<TKey, TValue> : IMultiMap<TKey, TValue>
    {
        private readonly Dictionary<TKey, IList<TValue>> m_Map = new Dictionary<TKey, IList<TValue>>();

        public bool ContainsKey(TKey key)
        {
            return m_Map.ContainsKey(key);
        }

        public IList<TValue> this[TKey key]
        {
            // An absent key throws KeyNotFoundException, so check ContainsKey first.
            get { return m_Map[key]; }
        }

        public void Add(TKey key, TValue value)
        {
            IList<TValue> values;
            if (!m_Map.TryGetValue(key, out values))
            {
                values = new List<TValue>();
                m_Map.Add(key, values);
            }
            values.Add(value);
        }
    }
}
