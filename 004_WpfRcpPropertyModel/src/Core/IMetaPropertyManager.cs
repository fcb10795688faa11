/*
 * Declares what a container hands off for its meta properties: looking up static and dynamic
 * definitions and their IProperty wrappers, adding or removing dynamic ones, attaching scopes,
 * reading and writing values by property or key, and resolving a default from given metadata.
 */
using System.Collections.Generic;
using WpfRcp.PropertyModel.Scope;

namespace WpfRcp.PropertyModel.Core
{
    public interface IMetaPropertyManager
    {
        MetaPropertyCollection GetMetaProperties();

        MetaPropertyCollection GetDynamicMetaProperties();

        IEnumerable<IProperty> GetProperties();

        MetaProperty GetMetaProperty(string name);
			
		IProperty GetProperty(MetaProperty property);

        void AddDynamicProperty(MetaProperty metaProperty);

        void RemoveDynamicProperty(MetaProperty property);

		void AddPropertyScope(IPropertyScope scope);
		void RemovePropertyScope(IPropertyScope scope);

        object GetPropertyValue(MetaProperty metaProperty);

		void SetPropertyValue(MetaPropertyKey propertyKey, object value);
		void SetPropertyValue(MetaProperty metaProperty, object value);

		object GetDefaultValue(MetaProperty metaProperty, PropertyMetadata metadata);
    }
}
