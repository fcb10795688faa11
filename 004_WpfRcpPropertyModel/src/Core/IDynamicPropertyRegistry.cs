namespace WpfRcp.PropertyModel.Core
{
	/// <summary>
	/// Defines an object that may hold and manage dynamically added MetaProperties
	/// </summary>
	public interface IDynamicPropertyRegistry
	{
		/// <summary>
		/// Registers a property with a name and the properties type, a <see cref="PropertyMetadata"/> is created with default values, see <see cref="PropertyMetadata"/>
		/// </summary>
		/// <param name="name">the property name</param>
		/// <param name="propertyType">the properties value type</param>
		/// <returns><see cref="MetaProperty"/> instance representing the dynamically created property</returns>
		MetaProperty RegisterDynamic(string name, System.Type propertyType);
        
        /// <summary>
		/// Registers a property with a name and the properties type and the initial <see cref="PropertyMetadata"/>
		/// </summary>
		/// <param name="name">the property name</param>
		/// <param name="propertyType">the properties value type</param>
		/// <param name="metadata">the <see cref="PropertyMetadata"/>, used for the property initialization: mainly actions on property value access/set</param>
        /// <returns><see cref="MetaProperty"/> instance representing the dynamically created property</returns>
        MetaProperty RegisterDynamic(string name, System.Type propertyType, PropertyMetadata metadata);
        
        /// <summary>
		/// Unregisters a dynamically added property, which have been added by the instance of this object, see <see cref="RegisterDynamic"/>
		/// </summary>
		/// <param name="metaProperty">the property instance</param>
        void UnregisterDynamic(MetaProperty metaProperty);

		/// <summary>
		/// Unregisters a dynamically added property, which have been added by the instance of this object, see <see cref="RegisterDynamic"/>
		/// </summary>
		/// <param name="name">the property name</param>
		void UnregisterDynamic(string name);
        
        /// <summary>
		/// Returns a <see cref="MetaPropertyCollection"/> of all dynamically added properties
		/// </summary>
        /// <returns><see cref="MetaPropertyCollection"/> instance</returns>
        MetaPropertyCollection GetDynamicProperties();
    }
}
