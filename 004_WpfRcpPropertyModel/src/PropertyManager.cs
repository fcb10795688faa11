using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq.Expressions;
using WpfRcp.PropertyModel.Properties;

namespace WpfRcp.PropertyModel
{
	using System;
	using Internal.Common;

	/// <summary>
	/// This class is responsible for managing properties
	/// through their whole life-cycle. The class itself uses
	/// the <see cref="PropertyContainer"/> class to do so.
	/// </summary>
	/// <remarks>
	/// Every type, that is going to use properties, must register
	/// them using the <see cref="PropertyManager"/> class.
	/// </remarks>
	public static class PropertyManager
	{
		/// <summary>
		/// The <see cref="Type"/> cache that provides properties
		/// registered statically.
		/// </summary>
		private static readonly ConcurrentDictionary<Type, MetaPropertyCollection> MetaProperties;

		/// <summary>
		/// The list of types that have been initialized.
		/// </summary>
		private static readonly HashSet<Type> InitializedTypes;

		/// <summary>
		/// Initializes static data of PropertyManager class.
		/// </summary>
		static PropertyManager()
		{
			MetaProperties = new ConcurrentDictionary<Type, MetaPropertyCollection>();
			InitializedTypes = new HashSet<Type>();
		}

		/// <summary>
		/// Searches for a list of properties that are associated
		/// with provided owner type.
		/// </summary>
		/// <param name="ownerType">
		/// The type of the property owner.
		/// </param>
		/// <returns>
		/// The list data structure that holds meta information
		/// about permanent properties that are registered for
		/// the type.
		/// </returns>
		private static MetaPropertyCollection GetPropertyListCache(Type ownerType)
		{
			MetaPropertyCollection result;
			// The first lookup is done outside the lock for speed (the dictionary is safe to read
			// while another thread adds); the second, inside the lock, keeps two threads from both
			// adding a collection for the same type.
			if (MetaProperties.TryGetValue(ownerType, out result)) return result;
			lock (MetaProperties)
			{
				if (MetaProperties.TryGetValue(ownerType, out result)) return result;
				result = new MetaPropertyCollection();
				MetaProperties.TryAdd(ownerType, result);
			}
			return result;
		}

		/// <summary>
		/// Registers a static property that has been initialized
		/// using one of the <see cref="Register"/> methods.
		/// </summary>
		/// <param name="ownerType">Type of the property owner.</param>
		/// <param name="property">The property to register.</param>
		/// <returns>The property itself.</returns>
		private static MetaProperty RegisterStaticProperty(Type ownerType, MetaProperty property)
		{
			var collection = GetPropertyListCache(ownerType);
			collection.Add(property);
			return property;
		}

		/// <summary>
		/// Gets all registered properties for the type owner.
		/// </summary>
		/// <param name="type">The concrete type.</param>
		/// <returns>
		/// A <see cref="IEnumerable&lt;T&gt;"/> collection that contains
		/// all registered properties for the type.
		/// </returns>
		public static IEnumerable<MetaProperty> GetRegisteredProperties(Type type)
		{
			var hierarchy = new List<Type>();
			// Using do ... while to avoid creating list of properties for the BaseClass.
			do
			{
				hierarchy.Add(type);
				// The walk stops before PropertyContainer, and the do-while still includes the
				// starting type even when it is PropertyContainer itself.
				type = type.BaseType;
			} while (type != null && type != typeof (PropertyContainer));
			// Now, we are going from back with returning list of properties for every member
			for (var i = hierarchy.Count - 1; i >= 0; i--)
			{
				// Base types are yielded first, which is the order the index assignment relies on
				// to give base properties the lower numbers.
				foreach (var item in GetPropertyListCache(hierarchy[i])) yield return item;
			}
		}

		/// <summary>
		/// Initiates all static properties that are defined in the given
		/// type.
		/// </summary>
		/// <param name="type">
		/// The concrete type to initialize properties for it.
		/// </param>
		/// <returns>
		/// A <see cref="IEnumerable{MetaProperty}"/> object, that contains
		/// all properties stored in the class.
		/// </returns>
		public static IEnumerable<MetaProperty> InitializeStaticProperties(Type type)
		{
			if (type == null) throw new ArgumentNullException("type");
			// Check if the type has been initialized before.
			// In that case return all properties for this type.
			if (InitializedTypes.Contains(type))
				return GetRegisteredProperties(type);
			// Static fields must run first, because registration happens in their initializers;
			// without this the cache for the type could still be empty and no property would be
			// numbered.
			ForceStaticFieldInit(type);
			// Prepare list of registered properties.
			var properties = GetRegisteredProperties(type);
			// Temporary variables to determine index values.
			var index = -1;
			// Iterate through all registered properties to assign index values.
			foreach (var metaProperty in properties)
			{
				// An index already set (by an earlier initialization of a base type) is kept, and
				// counting resumes after it, so a base type's properties keep the same numbers in
				// every derived type. Example: base properties hold 0 and 1, so a derived type's
				// first new property gets 2.
				if (metaProperty.Index == -1)
					// Property has not been indexed, so find nearest available index position.
					metaProperty.Index = ++index;
				else
					// Property if indexed. Use its index value.
					index = metaProperty.Index;
			}
			// The returned sequence is lazy and re-reads the caches on every enumeration.
			return properties;
		}

		/// <summary>
		/// Gets all registered properties for the type owner stored in this instance.
		/// </summary>
		/// <param name="type">The concrete type.</param>
		/// <returns>
		/// A collection containing all registered properties for the type.
		/// </returns>
		public static ICollection<MetaProperty> GetRegisteredPropertiesForOwner(Type type)
		{
			// Retrieve the properties that are associated with 
			// the provided owner's type.
			var list = GetPropertyListCache(type);
			// A copy is returned so callers cannot change the shared per-type cache; only
			// properties declared on this exact type are included, not inherited ones.
			return new List<MetaProperty>(list);
		}

		#region Register permanent property methods

		/// <summary>
		/// Registers a view model property that is used to describe
		/// data model in the view model.
		/// </summary>
		/// <param name="name">
		/// The name of the registered property that can be obtained using
		/// <see cref="PropertyContainer"/> class.
		/// </param>
		/// <param name="propertyType">Type of the property value.</param>
		/// <param name="ownerType">Type of the class of the owner.</param>
		public static MetaProperty Register(string name, Type propertyType, Type ownerType)
		{
			// Null or empty names are rejected before anything is created or cached.
			if (string.IsNullOrEmpty(name)) throw new MetaPropertyException(Resources.ExceptionPropertyNameNull);
			var property = MetaProperty.CreatePermanent(name, propertyType, ownerType, false, new PropertyMetadata(),
				MetaPropertyOptions.None);
			// Register property at the end as static.
			return RegisterStaticProperty(ownerType, property);
		}

		/// <summary>
		/// Registers a view model property that is used to describe
		/// data model in the view model.
		/// </summary>
		/// <param name="property">The name of the registered property.</param>
		/// <typeparam name="TOwner">Type of the property's owner.</typeparam>
		/// <returns>New property instance.</returns>
		public static MetaProperty Register<TOwner>(Expression<Func<TOwner, object>> property)
		{
			return Register(typeof (TOwner).GetPropertyName(property), typeof (TOwner).GetPropertyType(property), typeof (TOwner));
		}

        public static MetaProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
		{
			if (string.IsNullOrEmpty(name)) throw new MetaPropertyException(Resources.ExceptionPropertyNameNull);
			var property = MetaProperty.CreatePermanent(name, propertyType, ownerType, false, metadata, MetaPropertyOptions.None);
			return RegisterStaticProperty(ownerType, property);
		}

        public static MetaProperty Register<TOwner>(Expression<Func<TOwner, object>> property, PropertyMetadata metadata)
		{
			return Register(typeof (TOwner).GetPropertyName(property), typeof (TOwner).GetPropertyType(property), typeof (TOwner), metadata);
		}

        public static MetaProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata metadata, MetaPropertyOptions options)
		{
			if (string.IsNullOrEmpty(name)) throw new MetaPropertyException(Resources.ExceptionPropertyNameNull);
			var property = MetaProperty.CreatePermanent(name, propertyType, ownerType, false, metadata, options);
			return RegisterStaticProperty(ownerType, property);
		}

        public static MetaProperty Register<TOwner>(Expression<Func<TOwner, object>> property, PropertyMetadata metadata, MetaPropertyOptions options)
		{
			return Register(typeof (TOwner).GetPropertyName(property), typeof (TOwner).GetPropertyType(property), typeof (TOwner), metadata, options);
		}

		public static MetaPropertyKey RegisterReadOnly(string name, Type propertyType, Type ownerType)
		{
			if (string.IsNullOrEmpty(name)) throw new MetaPropertyException(Resources.ExceptionPropertyNameNull);
			var property = MetaProperty.CreatePermanent(name, propertyType, ownerType, true, new PropertyMetadata(), MetaPropertyOptions.None);
			RegisterStaticProperty(ownerType, property);
			// Only the key is returned, so a holder of the key alone can set the value; the
			// property is registered before the key is made.
			return new MetaPropertyKey(property);
		}

		public static MetaPropertyKey RegisterReadOnly<TOwner>(Expression<Func<TOwner, object>> property)
		{
			return RegisterReadOnly(typeof (TOwner).GetPropertyName(property), typeof (TOwner).GetPropertyType(property), typeof (TOwner));
		}

        public static MetaPropertyKey RegisterReadOnly(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
		{
			if (string.IsNullOrEmpty(name)) throw new MetaPropertyException(Resources.ExceptionPropertyNameNull);
			var property = MetaProperty.CreatePermanent(name, propertyType, ownerType, true, metadata, MetaPropertyOptions.None);
			RegisterStaticProperty(ownerType, property);
			return new MetaPropertyKey(property);
		}

        public static MetaPropertyKey RegisterReadOnly<TOwner>(Expression<Func<TOwner, object>> property, PropertyMetadata metadata)
		{
			return RegisterReadOnly(typeof (TOwner).GetPropertyName(property), typeof (TOwner).GetPropertyType(property), typeof (TOwner), metadata);
		}

        public static MetaPropertyKey RegisterReadOnly(string name, Type propertyType, Type ownerType, PropertyMetadata metadata, MetaPropertyOptions options)
		{
			if (string.IsNullOrEmpty(name)) throw new MetaPropertyException(Resources.ExceptionPropertyNameNull);
			var property = MetaProperty.CreatePermanent(name, propertyType, ownerType, true, metadata, options);
			RegisterStaticProperty(ownerType, property);
			return new MetaPropertyKey(property);
		}

        public static MetaPropertyKey RegisterReadOnly<TOwner>(Expression<Func<TOwner, object>> property, PropertyMetadata metadata, MetaPropertyOptions options)
		{
			return RegisterReadOnly(typeof (TOwner).GetPropertyName(property), typeof (TOwner).GetPropertyType(property), typeof (TOwner), metadata, options);
		}

		public static MetaProperty RegisterTransient(string name, Type propertyType, Type ownerType, TransientPropertyCallback transientPropertyCallback)
		{
			if (string.IsNullOrEmpty(name)) throw new MetaPropertyException(Resources.ExceptionPropertyNameNull);
			var property = MetaProperty.CreateTransient(name, propertyType, ownerType, transientPropertyCallback, new PropertyMetadata(), MetaPropertyOptions.None);
			return RegisterStaticProperty(ownerType, property);
		}

		public static MetaProperty RegisterTransient<TOwner>(Expression<Func<TOwner, object>> property, TransientPropertyCallback transientPropertyCallback)
		{
			return RegisterTransient(typeof (TOwner).GetPropertyName(property), typeof (TOwner).GetPropertyType(property), typeof (TOwner), transientPropertyCallback);
		}

        public static MetaProperty RegisterTransient(string name, Type propertyType, Type ownerType, TransientPropertyCallback transientPropertyCallback, PropertyMetadata metadata)
		{
			if (string.IsNullOrEmpty(name)) throw new MetaPropertyException(Resources.ExceptionPropertyNameNull);
			var property = MetaProperty.CreateTransient(name, propertyType, ownerType, transientPropertyCallback, metadata, MetaPropertyOptions.None);
			return RegisterStaticProperty(ownerType, property);
		}

        public static MetaProperty RegisterTransient<TOwner>(Expression<Func<TOwner, object>> property, TransientPropertyCallback transientPropertyCallback, PropertyMetadata metadata)
		{
			return RegisterTransient(typeof (TOwner).GetPropertyName(property), typeof (TOwner).GetPropertyType(property), typeof (TOwner), transientPropertyCallback, metadata);
		}

        public static MetaProperty RegisterTransient(string name, Type propertyType, Type ownerType, TransientPropertyCallback transientPropertyCallback, PropertyMetadata metadata, MetaPropertyOptions options,
			params MetaProperty[] sourceProperties)
		{
			if (string.IsNullOrEmpty(name)) throw new MetaPropertyException(Resources.ExceptionPropertyNameNull);
			var property = MetaProperty.CreateTransient(name, propertyType, ownerType, transientPropertyCallback, metadata, options);
			// Each source property records this transient property as a dependent, so a change to
			// a source can reach the computed one. A null array adds no dependencies, but a null
			// entry throws after earlier entries have already been linked and before the property
			// is registered.
			if (sourceProperties != null)
			{
				foreach (MetaProperty sourceProperty in sourceProperties)
				{
					if (sourceProperty == null) throw new ArgumentNullException("sourceProperties", Resources.ExceptionSourcePropertyNull);
					sourceProperty.DependentTransientProperties.Add(property);
				}
			}
			return RegisterStaticProperty(ownerType, property);
		}

        public static MetaProperty RegisterTransient<TOwner>(Expression<Func<TOwner, object>> property, TransientPropertyCallback transientPropertyCallback, PropertyMetadata metadata, MetaPropertyOptions options,
			params MetaProperty[] sourceProperties)
		{
			return RegisterTransient(typeof (TOwner).GetPropertyName(property), typeof (TOwner).GetPropertyType(property), typeof (TOwner), transientPropertyCallback, metadata, options, sourceProperties);
		}

        public static MetaProperty RegisterAttached(string name, Type propertyType, Type ownerType)
        {
            if (string.IsNullOrEmpty(name)) throw new MetaPropertyException(Resources.ExceptionPropertyNameNull);

            // Attached properties are not added to the owner's static cache, so they are not
            // listed or numbered for that type.
            return MetaProperty.CreateAttached(name, propertyType, ownerType, new PropertyMetadata(), MetaPropertyOptions.Sealed);
        }

        public static MetaProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
        {
            if (string.IsNullOrEmpty(name)) throw new MetaPropertyException(Resources.ExceptionPropertyNameNull);

            return MetaProperty.CreateAttached(name, propertyType, ownerType, metadata, MetaPropertyOptions.Sealed);
        }
		
		internal static MetaProperty RegisterDynamic(string name, Type propertyType, Type ownerType)
		{
		    // Dynamic properties are not added to the static cache and skip the name check that
		    // the public methods perform.
		    return MetaProperty.CreateDynamic(name, propertyType, ownerType, new PropertyMetadata(), MetaPropertyOptions.Sealed);
		}
		
		internal static MetaProperty RegisterDynamic(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
		{
            return MetaProperty.CreateDynamic(name, propertyType, ownerType, metadata, MetaPropertyOptions.Sealed);
		}
		
		internal static MetaProperty RegisterDynamicScoped(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
		{
            return MetaProperty.CreateDynamicScoped(name, propertyType, ownerType, metadata, MetaPropertyOptions.Sealed);
		}
        
		#endregion

		/// <summary>
		/// Evaluates all static fields from the provided type to ensure,
		/// that are initialized.
		/// </summary>
		/// <param name="type">The type to process static fields from.</param>
		private static void ForceStaticFieldInit(Type type)
		{
			// Reading one static field per level of the hierarchy triggers that level's static
			// initialization, so base-type registrations exist before numbering. A level with no
			// static fields is skipped.
			for (var ft = type; ft != null; ft = ft.BaseType)
			{
				var fields = ft.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
				if (fields.Length > 0)
					fields[0].GetValue(null);
			}
		}
	}
}
