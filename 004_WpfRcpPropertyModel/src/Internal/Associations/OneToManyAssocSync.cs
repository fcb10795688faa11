/*
 * Keeps each item's back-reference to its owner in step with the owner's one-to-many collection.
 * ResynchronizeManySide points every item in the collection at the owner. UnsynchronizeManySide
 * clears the reference on items that still point at it. UpdateManySide applies the same two
 * actions to the items of a single Add or Remove change. Each method stops when the owner reports
 * its collection property as synchronizing, and otherwise updates items inside
 * BlockSynchronizationReentrency for that property.
 */
using System;
using System.Collections;
using System.Collections.Specialized;

namespace WpfRcp.PropertyModel.Internal.Associations
{
    internal static class OneToManyAssocSync
    {
        public static void ResynchronizeManySide(PropertyContainer oneSide, MetaProperty oneToManyProperty, MetaProperty manyToOneProperty, object oneToManyCollection)
        {
            if(oneToManyCollection == null || oneSide.IsSynchronizing(oneToManyProperty))
            {
                return;
            }

            using(oneSide.BlockSynchronizationReentrency(oneToManyProperty))
            {
                IList collection = (IList)oneToManyCollection;
                
                // The foreach casts each element to PropertyContainer, so a collection holding
                // anything else throws InvalidCastException.
                foreach(PropertyContainer item in collection)
                {
                    // SetValue is called only when the reference differs, so an item already
                    // pointing here is not written again.
                    if(!ReferenceEquals(item.GetValue(manyToOneProperty), oneSide))
                    {
                        item.SetValue(manyToOneProperty, oneSide);
                    }
                }
            }
        }

        public static void UnsynchronizeManySide(PropertyContainer oneSide, MetaProperty oneToManyProperty, MetaProperty manyToOneProperty,
                                                 object oneToManyCollection)
        {
            if(oneToManyCollection == null || oneSide.IsSynchronizing(oneToManyProperty))
            {
                return;
            }

            using(oneSide.BlockSynchronizationReentrency(oneToManyProperty))
            {
                IList collection = (IList)oneToManyCollection;

                foreach(PropertyContainer item in collection)
                {
                    // An item already reassigned to another owner keeps that owner; only
                    // references to this owner are cleared.
                    if(ReferenceEquals(item.GetValue(manyToOneProperty), oneSide))
                    {
                        item.SetValue(manyToOneProperty, null);
                    }
                }
            }
        }

        /// <summary>
        /// Example: adding item X to owner O's collection sets X's property to O; removing X later
        /// sets it to null only if it still refers to O. Replace, Move and Reset throw
        /// NotSupportedException.
        /// </summary>
        public static void UpdateManySide(PropertyContainer oneSide, MetaProperty oneToManyProperty, MetaProperty manyToOneProperty,
                                          NotifyCollectionChangedEventArgs e)
        {
            if(oneSide.IsSynchronizing(oneToManyProperty))
            {
                return;
            }

            PropertyContainer item;
            PropertyContainer oldItem;
            using(oneSide.BlockSynchronizationReentrency(oneToManyProperty))
            {
                switch(e.Action)
                {
                    case NotifyCollectionChangedAction.Add:

                        foreach(object newItem in e.NewItems)
                        {
                            // Unlike the resynchronize methods, a non-container item here raises
                            // an ArgumentException whose message states the requirement.
                            item = newItem as PropertyContainer;
                            if(item == null)
                            {
                                throw new ArgumentException(
                                    "To use OneToMany sychronization other property must be of type that derives from PropertyContainer.");
                            }
                            if(!ReferenceEquals(item.GetValue(manyToOneProperty), oneSide))
                            {
                                item.SetValue(manyToOneProperty, oneSide);
                            }
                        }
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        foreach(object remItem in e.OldItems)
                        {
                            oldItem = remItem as PropertyContainer;
                            if(oldItem == null)
                            {
                                throw new ArgumentException(
                                    "To use OneToMany sychronization other property must be of type that derives PropertyContainer.");
                            }
                            if(ReferenceEquals(oldItem.GetValue(manyToOneProperty), oneSide))
                            {
                                oldItem.SetValue(manyToOneProperty, null);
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
