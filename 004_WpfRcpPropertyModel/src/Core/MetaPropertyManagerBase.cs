using System;
using System.Collections.Generic;
using System.Linq;
using WpfRcp.PropertyModel.Properties;
using WpfRcp.PropertyModel.Scope;

namespace WpfRcp.PropertyModel.Core
{
    /// <summary>
    /// Common part of the meta property managers: lookups by name, default values, property
    /// creation and the writes that respect read-only properties.
    /// </summary>
    [Serializable]
    public abstract class MetaPropertyManagerBase : IMetaPropertyManager
    {
        /// <summary>
        /// Initializes the manager for the container whose type declares the properties.
        /// </summary>
        /// <exception cref="ArgumentNullException">propertyContainer is null</exception>
        protected MetaPropertyManagerBase(IPropertyContainer propertyContainer)
        {
            if (propertyContainer == null)
                throw new ArgumentNullException("propertyContainer");
            PropertyContainer = propertyContainer;
        }

        /// <summary>
        /// The container whose type declares the properties.
        /// </summary>
        protected IPropertyContainer PropertyContainer { get; private set; }

        /// <summary>
        /// All meta properties held, static ones first.
        /// </summary>
        protected abstract IEnumerable<MetaProperty> EnumerateMetaProperties();

        public virtual MetaPropertyCollection GetMetaProperties()
        {
            return new MetaPropertyCollection(EnumerateMetaProperties());
        }

        public abstract MetaPropertyCollection GetDynamicMetaProperties();

        public abstract IEnumerable<IProperty> GetProperties();

        /// <summary>
        /// Returns null when no property has the name.
        /// </summary>
        public virtual MetaProperty GetMetaProperty(string name)
        {
            return EnumerateMetaProperties().FirstOrDefault(p => p.Name == name);
        }

        public abstract IProperty GetProperty(MetaProperty property);

        public abstract void AddDynamicProperty(MetaProperty metaProperty);

        public abstract void RemoveDynamicProperty(MetaProperty property);

        public abstract void AddPropertyScope(IPropertyScope scope);

        public abstract void RemovePropertyScope(IPropertyScope scope);

        public abstract object GetPropertyValue(MetaProperty metaProperty);

        /// <summary>
        /// Writes any property, read-only ones included: holding the key grants the write.
        /// </summary>
        public virtual void SetPropertyValue(MetaPropertyKey propertyKey, object value)
        {
            if (propertyKey == null)
                throw new ArgumentNullException("propertyKey");
            GetProperty(propertyKey.MetaProperty).Value = value;
        }

        /// <exception cref="MetaPropertyException">the property is read-only</exception>
        public virtual void SetPropertyValue(MetaProperty metaProperty, object value)
        {
            if (metaProperty == null)
                throw new ArgumentNullException("metaProperty");
            if (metaProperty.IsReadOnly)
                throw new MetaPropertyException(Resources.ExceptionPropertyReadOnly);
            GetProperty(metaProperty).Value = value;
        }

        /// <summary>
        /// The metadata's callback wins over its default value; without either a value type gets
        /// its default and a reference type null.
        /// </summary>
        public virtual object GetDefaultValue(MetaProperty metaProperty, PropertyMetadata metadata)
        {
            if (metadata != null)
            {
                if (metadata.DefaultValueCallback != null)
                    return metadata.DefaultValueCallback();
                if (metadata.DefaultValue != null)
                    return metadata.DefaultValue;
            }
            return metaProperty.PropertyType.IsValueType ? Activator.CreateInstance(metaProperty.PropertyType) : null;
        }

        /// <summary>
        /// Creates the value holder of a property; a transient one starts unset, to be computed
        /// on first read.
        /// </summary>
        protected virtual IProperty CreateProperty(MetaProperty metaProperty, PropertyMetadata metadata)
        {
            var property = new NotifiableProperty(metaProperty);
            property.Value = metaProperty.PropertyKind == MetaPropertyKind.Transient
                ? MetaProperty.UnsetValue
                : GetDefaultValue(metaProperty, metadata);
            return property;
        }
    }
}
