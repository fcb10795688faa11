namespace WpfRcp.PropertyModel.Core
{
	/// <summary>
	/// Defines the methods associated with adding and removing a dynamic property for the whole idea of the declaring type
	/// </summary>
	/// <remarks>
	/// This is an idea to allow a type based dynamic property registry to alleviate the memory overhead for dynamic properties
	/// defined for a common idea, for example <code>Data.Attributes.Dynamic Services.UI.Presenters.MapPresenter</code>
	/// that is required for each instance of that object.
	/// </remarks>
	public interface IPerTypeDynamicPropertyRegistry
	{
		/// <summary>
		/// Registers a metaproperty with <code>owner</code> as the declaring type
		/// </summary>
		/// <param name="name">the property name</param>
		/// <param name="propertyType">the declared property type</param>
		/// <param name="owner">the declaring type</param>
		/// <param name="metadata">associated metadata instance or null</param>
		/// <returns>a <code>MetaProperty</code> instance that defines this instance at runtime</returns>
		MetaProperty RegisterDynamic(string name, System.Type propertyType, System.Type owner, PropertyMetadata metadata);

		/// <summary>
		/// Registers a metaproperty with <code>owner</code> as the declaring type
		/// </summary>
		/// <param name="name">the property name</param>
		/// <param name="propertyType">the declared property type</param>
		/// <param name="owner">the declaring type</param>
		/// <returns>a <code>MetaProperty</code> instance that defines this instance at runtime</returns>
		MetaProperty RegisterDynamic(string name, System.Type propertyType, System.Type owner);

		/// <summary>
		/// Unregister of a specific <code>MetaProperty</code>
		/// </summary>
		/// <param name="metaProperty">the property</param>
		/// <param name="owner">the associated declaring type</param>
		void UnregisterDynamic(MetaProperty metaProperty, System.Type owner);

		/// <summary>
		/// Unregister of a specific <code>MetaProperty</code>
		/// </summary>
		/// <param name="propertyName">the property name</param>
		/// <param name="owner">the associated declaring type</param>
		void UnregisterDynamic(string propertyName, System.Type owner);

		/// <summary>
		/// Fetches all <code>MetaProperty</code>-instances associated with specified declaring type
		/// </summary>
		/// <param name="owner">declaring type</param>
		/// <returns>a <code>MetaPropertCollection</code> instance that represents all associated <code>MetaProperties</code></returns>
		MetaPropertyCollection GetDynamicProperties(System.Type owner);

        /// <summary>
        /// Fetches all <code>MetaProperty</code>-instances associated with specified declaring type
        /// </summary>
        /// <param name="owner">declaring type</param>
        /// <param name="inherited">if true, the whole type hierarchy of <paramref name="owner"/> is evaluated for existing dynamic properties</param>
		/// <returns>a <code>MetaPropertCollection</code> instance that represents all associated <code>MetaProperties</code></returns>
        MetaPropertyCollection GetDynamicProperties(System.Type owner, bool inherited);
	}
}
