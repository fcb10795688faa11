/*
 * Stores named items in insertion order, refuses duplicate names, and yields the items sorted by a
 * position function that a subclass supplies. Add puts each item into both the main list and a
 * pending list. UpdatePendingItems later raises one CollectionChanged Add event for all pending
 * items and empties that list, so listeners hear about a batch at once. The menu tab, group and
 * item collections sort by Position, while the category and descriptor collections use a constant
 * and so keep insertion order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using WpfRcp.Core.Services.Commands;

namespace WpfRcp.Services.Commands
{
    /// <summary>
    /// Registry items by name, listed in order of position where they have one. Added items are
    /// pending until UpdatePendingItems announces them.
    /// </summary>
    public class NameBasedCollection<T> : IEnumerable<T>, INotifyCollectionChanged where T : class, INameBasedItem
    {
        private readonly List<T> m_Items = new List<T>();
        private readonly List<T> m_Pending = new List<T>();
        private readonly Func<T, int> m_Position;

        public NameBasedCollection()
            : this(item => 0)
        {
        }

        protected NameBasedCollection(Func<T, int> position)
        {
            m_Position = position;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <exception cref="ArgumentException">no item has the name</exception>
        public T this[string name]
        {
            get
            {
                // Names are compared with the string equality operator, so lookup is ordinal and
                // case-sensitive. The scan is linear.
                var item = m_Items.FirstOrDefault(i => i.Name == name);
                if (item == null)
                    throw new ArgumentException("Nothing is registered under " + name + ".", "name");
                return item;
            }
        }

        /// <exception cref="ArgumentException">the name is taken</exception>
        public void Add(T item)
        {
            if (ContainsItemWithName(item.Name))
                throw new ArgumentException("Something is already registered under " + item.Name + ".", "item");
            // The item can be enumerated at once but is announced only on the next
            // UpdatePendingItems.
            m_Items.Add(item);
            m_Pending.Add(item);
        }

        public bool ContainsItemWithName(string name)
        {
            return m_Items.Any(i => i.Name == name);
        }

        public void UpdatePendingItems()
        {
            if (m_Pending.Count == 0)
                return;
            // The pending list is copied and cleared before the event fires, so an item a handler
            // adds waits for the next call and is neither lost nor announced twice.
            var added = m_Pending.ToList();
            m_Pending.Clear();
            var handler = CollectionChanged;
            if (handler != null)
                handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added));
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Sorting happens on every enumeration, so a position changed after Add takes effect
            // on the next pass. OrderBy is stable, so equal positions keep insertion order.
            // Example: tabs added with positions 5, 1, 5 enumerate as the second, then the first,
            // then the third.
            return m_Items.OrderBy(m_Position).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class CommandCategoryCollection : NameBasedCollection<ICommandCategory>, ICommandCategoryCollection
    {
    }

    public class CommandDescriptorCollection : NameBasedCollection<ICommandDescriptor>, ICommandDescriptorCollection
    {
    }

    public class MenuItemTabCollection : NameBasedCollection<IMenuTab>, IMenuItemTabCollection
    {
        public MenuItemTabCollection()
            : base(tab => tab.Position)
        {
        }
    }

    public class MenuItemGroupCollection : NameBasedCollection<IMenuItemGroup>, IMenuItemGroupCollection
    {
        public MenuItemGroupCollection()
            : base(group => group.Position)
        {
        }
    }

    public class MenuItemCollection : NameBasedCollection<IMenuItem>, IMenuItemCollection
    {
        public MenuItemCollection()
            : base(item => item.Position)
        {
        }
    }
}
