/*
 * Presents the items of a source sequence sorted by two attached integer properties, GroupIndex
 * then Index, and inserts a newly created separator wherever the group changes. GetEnumerator
 * sorts again on every pass, so each enumeration sees the current source and the current attached
 * values. A change of the source collection is passed on as a single Reset, which makes listeners
 * enumerate again instead of following positions that the separators shift. Changing only an
 * attached value raises nothing. The separator type needs a public parameterless constructor for
 * Activator.CreateInstance.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace WpfRcp.Core.Common
{
    /// <summary>
    /// Shows items ordered by their attached GroupIndex, then Index, with a new separator of the
    /// given type between groups. Follows the changes of the source collection.
    /// </summary>
    public class GroupingViewsCollection : IEnumerable, INotifyCollectionChanged
    {
        public static readonly DependencyProperty GroupIndexProperty = DependencyProperty.RegisterAttached(
            "GroupIndex", typeof(int), typeof(GroupingViewsCollection), new PropertyMetadata(0));

        public static readonly DependencyProperty IndexProperty = DependencyProperty.RegisterAttached(
            "Index", typeof(int), typeof(GroupingViewsCollection), new PropertyMetadata(0));

        private readonly IEnumerable m_Items;
        private readonly Type m_SeparatorType;

        public GroupingViewsCollection(IEnumerable items, Type separatorType)
        {
            m_Items = items;
            m_SeparatorType = separatorType;
            var notifying = items as INotifyCollectionChanged;
            if (notifying != null)
                notifying.CollectionChanged += (sender, e) => OnCollectionChanged();
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public static int GetGroupIndex(DependencyObject item)
        {
            return (int)item.GetValue(GroupIndexProperty);
        }

        public static void SetGroupIndex(DependencyObject item, int value)
        {
            item.SetValue(GroupIndexProperty, value);
        }

        public static int GetIndex(DependencyObject item)
        {
            return (int)item.GetValue(IndexProperty);
        }

        public static void SetIndex(DependencyObject item, int value)
        {
            item.SetValue(IndexProperty, value);
        }

        public IEnumerator GetEnumerator()
        {
            int? group = null;
            // OrderBy and ThenBy are stable, so items with equal GroupIndex and Index keep their
            // source order; an item that is not a DependencyObject sorts as group 0, index 0.
            foreach (var item in m_Items.Cast<object>().OrderBy(i => Read(i, GroupIndexProperty)).ThenBy(i => Read(i, IndexProperty)))
            {
                var itemGroup = Read(item, GroupIndexProperty);
                // A separator goes only between two groups, never first or last: groups 0, 0, 1, 3
                // on items a, b, c, d yield a, b, separator, c, separator, d, and each separator
                // is a new instance.
                if (group.HasValue && group != itemGroup)
                    yield return Activator.CreateInstance(m_SeparatorType);
                group = itemGroup;
                yield return item;
            }
        }

        private static int Read(object item, DependencyProperty property)
        {
            var dependencyObject = item as DependencyObject;
            // 0 matches both properties' default metadata, so plain objects sort together with
            // items whose values were never set.
            return dependencyObject == null ? 0 : (int)dependencyObject.GetValue(property);
        }

        private void OnCollectionChanged()
        {
            var handler = CollectionChanged;
            if (handler != null)
                handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
