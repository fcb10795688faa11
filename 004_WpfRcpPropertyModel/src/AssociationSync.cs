using System;

namespace WpfRcp.PropertyModel
{
    /// <summary>
    /// Links a property to the property on the other side of an association, so that the
    /// container keeps both sides in step when either changes.
    /// </summary>
    /// <remarks>
    /// The other side is given as a delegate because the two properties are usually static fields
    /// that reference each other, and one of them is not yet initialized when the other is.
    /// </remarks>
    [Serializable]
    public class AssociationSync
    {
        private readonly Func<MetaProperty> m_OtherSideProperty;

        public AssociationSync(SyncType syncType, Func<MetaProperty> otherSideProperty)
        {
            if (otherSideProperty == null)
                throw new ArgumentNullException("otherSideProperty");
            SyncType = syncType;
            m_OtherSideProperty = otherSideProperty;
        }

        public SyncType SyncType { get; private set; }

        /// <summary>
        /// The property of the related containers that points back.
        /// </summary>
        public MetaProperty OtherSideProperty
        {
            get { return m_OtherSideProperty(); }
        }
    }
}
