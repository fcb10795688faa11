using System;

namespace WpfRcp.PropertyModel
{
    /// <summary>
    /// Grants write access to a read-only <see cref="MetaProperty"/>; only the code holding the key
    /// returned by <see cref="PropertyManager.RegisterReadOnly(string, Type, Type)"/> can set its value.
    /// </summary>
    [Serializable]
    public sealed class MetaPropertyKey
    {
        public MetaPropertyKey(MetaProperty metaProperty)
        {
            if (metaProperty == null)
                throw new ArgumentNullException("metaProperty");
            MetaProperty = metaProperty;
        }

        /// <summary>
        /// The property this key writes.
        /// </summary>
        public MetaProperty MetaProperty { get; private set; }
    }
}
