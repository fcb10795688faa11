/*
 * Keeps both ends of a many-to-many link in step, where each side holds an IList of
 * PropertyContainer objects from the other. ResynchronizeOtherSide makes every container in this
 * side's collection list this side back. UpdateOtherSide mirrors a single Add or Remove change
 * onto the affected containers. Both first check IsSynchronizing and then do their work inside
 * BlockSynchronizationReentrency for this side's property, and they skip containers that report
 * their own property as synchronizing.
 */
#region

using System;
using System.Collections;
using System.Collections.Specialized;

#endregion

namespace WpfRcp.PropertyModel.Internal.Associations
{
    internal static class ManyToManyAssocSync
    {
        public static void ResynchronizeOtherSide(PropertyContainer thisSide, MetaProperty thisSideProperty, MetaProperty otherSideProperty,
                                                  object thisSideCollection)
        {
            // A null collection has nothing to mirror, and a property already synchronizing is
            // part of a change that started elsewhere.
            if(thisSideCollection == null || thisSide.IsSynchronizing(thisSideProperty))
            {
                return;
            }

            IList collection;
            IList otherList;
            object otherSideValue;

            PropertyContainer current;

            using(thisSide.BlockSynchronizationReentrency(thisSideProperty))
            {
                // Each item is cast to PropertyContainer; an item of another type throws
                // InvalidCastException.
                collection = (IList)thisSideCollection;
                foreach(object item in collection)
                {
                    current = (PropertyContainer)item;
                    // An item whose own property is mid-synchronization is left alone, since that
                    // side is already driving the update.
                    if(!current.IsSynchronizing(otherSideProperty))
                    {
                        otherSideValue = current.GetValue(otherSideProperty);
                        if(otherSideValue == null)
                        {
                            // An item with a null collection is skipped; the later ones are still synchronized.
                            continue;
                        }

                        otherList = otherSideValue as IList;
                        if(otherList == null)
                        {
                            throw new ArgumentException("To use ManyToMany sychronization other property must be of type that implements IList");
                        }
                        // The Contains check keeps this side from being listed twice, for example
                        // when the link existed before resynchronizing.
                        if(!otherList.Contains(thisSide))
                        {
                            otherList.Add(thisSide);
                        }
                    }
                }
            }
        }

       /// <summary>
       /// Only Add and Remove are mirrored; Replace, Move and Reset reach the default branch and
       /// throw NotSupportedException.
       /// </summary>
       public static void UpdateOtherSide( PropertyContainer thisSide, MetaProperty thisSideProperty, MetaProperty otherSideProperty, NotifyCollectionChangedEventArgs e)
        {

            if(thisSide.IsSynchronizing(thisSideProperty))
            {
                return;
            }

            PropertyContainer current;
            object otherSideValue;
            IList otherList;
            IList otherSideList;

            using(thisSide.BlockSynchronizationReentrency(thisSideProperty))
            {
                switch(e.Action)
                {
                    // For example, adding container B to A's collection adds A to B's collection,
                    // unless B is already synchronizing that property or B's collection is null.
                    case NotifyCollectionChangedAction.Add:
                        foreach(object item in e.NewItems)
                        {
                            current = (PropertyContainer)item;
                            if(!current.IsSynchronizing(otherSideProperty))
                            {
                                otherSideValue = current.GetValue(otherSideProperty);
                                if(otherSideValue == null)
                                {
                                    continue;
                                }

                                otherList = otherSideValue as IList;
                                if(otherList == null)
                                {
                                    throw new ArgumentException("To use ManyToMany sychronization other property must be of type that implements IList");
                                }
                                if(!otherList.Contains(thisSide))
                                {
                                    otherList.Add(thisSide);
                                }
                            }
                        }

                        break;
                    case NotifyCollectionChangedAction.Remove:
                        // Removed items are cast to PropertyContainer by the foreach itself,
                        // unlike the explicit cast in the Add branch.
                        foreach(PropertyContainer item in e.OldItems)
                        {
                            if(!item.IsSynchronizing(otherSideProperty))
                            {
                                // A null collection has nothing to remove, as in the Add branch.
                                otherSideValue = item.GetValue(otherSideProperty);
                                if(otherSideValue == null)
                                {
                                    continue;
                                }
                                otherSideList = otherSideValue as IList;
                                if(otherSideList == null)
                                {
                                    throw new ArgumentException("To use ManyToMany sychronization other property must be of type that implements IList");
                                }
                                // Removing only when present leaves unchanged an item that never
                                // listed this side.
                                if(otherSideList.Contains(thisSide))
                                {
                                    otherSideList.Remove(thisSide);
                                }
                            }
                        }

                        break;
                    default:
                        throw new NotSupportedException("Handling such collection change is not supported.");
                }
            }
        }
    }
}
