/*
 * Keeps an observable list that is valid only while none of its items report being invalid. Each
 * insert, replace, removal or clear attaches or detaches items. An item that implements both
 * IValidatable and INotifyObjectStateChanged gets a handler, so its later state changes keep the
 * invalid-item list current. After every change OnObjectStateChanged recomputes IsValid from that
 * list and raises ObjectStateChanged, so a containing object can react to the collection as a
 * whole.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using WpfRcp.PropertyModel.Core;
using WpfRcp.PropertyModel.Validation;

#endregion

namespace WpfRcp.PropertyModel.Collections
{
    public class ValidatableObservableCollection<T> : ObservableCollection<T>, IValidatable,
                                                      INotifyObjectStateChanged
    {
        /// <summary>
        /// Holds the tracked items that currently report IsValid false; the collection is valid
        /// exactly when this list is empty.
        /// </summary>
        private readonly LinkedList<IValidatable> m_InvalidItems = new LinkedList<IValidatable>();

        public ValidatableObservableCollection()
        {
        }

        /// <summary>
        /// The base constructor copies the items without calling InsertItem, so Initialize must
        /// attach them here or their state would go untracked.
        /// </summary>
        public ValidatableObservableCollection(List<T> list)
            : base(list)
        {
            Initialize(list);
        }

        public ValidatableObservableCollection(IEnumerable<T> collection)
            : base(collection)
        {
            Initialize(collection);
        }

        /// <summary>
        /// Returns default(T) for an index outside 0..Count-1 instead of throwing, for example
        /// index 3 on a three-item list.
        /// </summary>
        public T TryGet(int index)
        {
            T currentT = default(T);

            if(index >= 0 && index < Count)
            {
                currentT = this[index];
            }

            return currentT;
        }

        protected override void ClearItems()
        {
            // Items are detached before the base call empties the list, because afterwards there
            // is nothing left to enumerate.
            foreach(T item in this)
            {
                DetachItem(item);
            }

            base.ClearItems();

            OnObjectStateChanged();
        }

        protected override void RemoveItem(int index)
        {
            // The item is read before removal because afterwards the index no longer refers to it.
            T item = TryGet(index);
            base.RemoveItem(index);
            DetachItem(item);
            OnObjectStateChanged();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            AttachItem(item);
            OnObjectStateChanged();
        }

        protected override void SetItem(int index, T newItem)
        {
            T oldItem = TryGet(index);
            base.SetItem(index, newItem);
            DetachItem(oldItem);
            AttachItem(newItem);
            OnObjectStateChanged();
        }

        private void Initialize(IEnumerable<T> original)
        {
            foreach(T item in original)
            {
                AttachItem(item);
            }
            OnObjectStateChanged();
        }

        private void AttachItem(T item)
        {
            if(item is IValidatable && item is INotifyObjectStateChanged)
            {
                var objectState = (IValidatable)item;
                // An item that is already invalid when added counts against the collection
                // straight away.
                if(!objectState.IsValid)
                {
                    m_InvalidItems.AddLast(objectState);
                }
                var notify = (INotifyObjectStateChanged)item;
                notify.ObjectStateChanged += ValidatableItemObjectStateChanged;
            }
        }

        private void DetachItem(T item)
        {
            if(item is IValidatable && item is INotifyObjectStateChanged)
            {
                var objectState = (IValidatable)item;
                if(!objectState.IsValid)
                {
                    m_InvalidItems.Remove(objectState);
                }
                var notify = (INotifyObjectStateChanged)item;
                notify.ObjectStateChanged -= ValidatableItemObjectStateChanged;
            }
        }

        /// <summary>
        /// Raised by a tracked item; the Contains check stops an item that reports invalid twice
        /// from being listed twice.
        /// </summary>
        private void ValidatableItemObjectStateChanged(object sender, EventArgs e)
        {
            var containedItem = (IValidatable)sender;
            if(containedItem.IsValid)
            {
                m_InvalidItems.Remove(containedItem);
            }
            else
            {
                if(!m_InvalidItems.Contains(containedItem))
                {
                    m_InvalidItems.AddLast(containedItem);
                }
            }
            OnObjectStateChanged();
        }

        #region Implementation of IValidatable

        private bool m_IsValid = true;

        public bool IsValid
        {
            get { return m_IsValid; }
            private set
            {
                if(m_IsValid != value)
                {
                    m_IsValid = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("IsValid"));
                }
            }
        }

        #endregion

        #region Implementation of INotifyObjectStateChanged

        public event EventHandler<EventArgs> ObjectStateChanged;

        #endregion

        /// <summary>
        /// IsValid is set before the event so handlers read the new value; the event fires on every
        /// change, even when validity stays the same.
        /// </summary>
        protected virtual void OnObjectStateChanged()
        {
            IsValid = m_InvalidItems.Count == 0;
            if(ObjectStateChanged != null)
            {
                ObjectStateChanged(this, EventArgs.Empty);
            }
        }
    }
}
