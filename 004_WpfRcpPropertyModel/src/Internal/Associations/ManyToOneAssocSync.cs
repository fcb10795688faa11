/*
 * Keeps the owner side's list in step with a many-side item's reference to its owner.
 * ResynchronizeOneSide makes sure the current owner's list contains the item. UpdateOneSide
 * handles a change of owner by removing the item from the old owner's list and adding it to the
 * new one's. Both skip work when the item or owner reports the relevant property as synchronizing,
 * and both make their list changes inside BlockSynchronizationReentrency for the item's property.
 */
#region

using System;
using System.Collections;

#endregion

namespace WpfRcp.PropertyModel.Internal.Associations
{
    internal static class ManyToOneAssocSync
    {
        public static void ResynchronizeOneSide(PropertyContainer manySide, MetaProperty manyToOneProperty, MetaProperty oneToManyProperty,
                                                PropertyContainer oneSide)
        {
            if(manySide.IsSynchronizing(manyToOneProperty))
            {
                return;
            }

            object otherSideValue;
            IList oneList;

            using(manySide.BlockSynchronizationReentrency(manyToOneProperty))
            {
                // A null owner means the item belongs to no list, so nothing is added.
                if(oneSide != null)
                {
                    if(!oneSide.IsSynchronizing(oneToManyProperty))
                    {
                        otherSideValue = oneSide.GetValue(oneToManyProperty);
                        if(otherSideValue == null)
                        {
                            // With no list on the owner there is nothing to add to, and this is
                            // the last step anyway.
                            return;
                        }

                        oneList = otherSideValue as IList;
                        if(oneList == null)
                        {
                            throw new ArgumentException("To use ManyToOne sychronization other property must be of type that implements IList");
                        }
                        if(!oneList.Contains(manySide))
                        {
                            oneList.Add(manySide);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Example: an item moving from owner A to owner B is removed from A's list and then added
        /// to B's; when old and new are the same owner, only the add step runs and Contains keeps
        /// the item from being listed twice.
        /// </summary>
        public static void UpdateOneSide(PropertyContainer manySide, MetaProperty manyToOneProperty, MetaProperty oneToManyProperty,
                                         PropertyContainer oldOneSide, PropertyContainer newOneSide)
        {
            if(manySide.IsSynchronizing(manyToOneProperty))
            {
                return;
            }

            object otherSideValue;
            IList oneList;
            IList newOneList;

            using(manySide.BlockSynchronizationReentrency(manyToOneProperty))
            {
                // Removal is skipped when the owner is unchanged, so setting the same owner again
                // does not drop the item from its list.
                if(oldOneSide != null && !ReferenceEquals(oldOneSide, newOneSide))
                {
                    if(!oldOneSide.IsSynchronizing(oneToManyProperty))
                    {
                        otherSideValue = oldOneSide.GetValue(oneToManyProperty);
                        // A null list has nothing to remove from; the new owner is still updated.
                        oneList = otherSideValue as IList;
                        if(otherSideValue != null && oneList == null)
                        {
                            throw new ArgumentException("To use ManyToOne sychronization other property must be of type that implements IList");
                        }
                        if(oneList != null && oneList.Contains(manySide))
                        {
                            oneList.Remove(manySide);
                        }
                    }
                }

                if(newOneSide != null)
                {
                    if(!newOneSide.IsSynchronizing(oneToManyProperty))
                    {
                        otherSideValue = newOneSide.GetValue(oneToManyProperty);
                        // Returning here ends the method; the removal from the old owner has
                        // already happened above.
                        if(otherSideValue == null)
                        {
                            return;
                        }

                        newOneList = otherSideValue as IList;
                        if(newOneList == null)
                        {
                            throw new ArgumentException("To use ManyToOne sychronization other property must be of type that implements IList");
                        }
                        if(!newOneList.Contains(manySide))
                        {
                            newOneList.Add(manySide);
                        }
                    }
                }
            }
        }
    }
}
