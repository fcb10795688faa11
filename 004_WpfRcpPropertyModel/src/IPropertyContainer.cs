using System;
using System.Collections.Generic;
using WpfRcp.PropertyModel.Core;
using WpfRcp.PropertyModel.Scope;
using WpfRcp.PropertyModel.Validation;

namespace WpfRcp.PropertyModel
{
	/// <summary>
	/// Delegate for CoerceValue callback on PropertyMetadata
	/// </summary>
	/// <param name="container"></param>
	/// <param name="value"></param>
	/// <returns></returns>
	public delegate object CoerceValueCallback(IPropertyContainer container, object value);

	/// <summary>
	/// Defines the base interface for all containers with a statically and or dynamically defined set of <see cref="MetaProperty"/>(s).
	/// </summary>
	public interface IPropertyContainer : IDynamicPropertyRegistry, IValidatable, INotifyObjectStateChanged
	{
		/// <summary>
		/// Gets the type of this <see cref="IPropertyContainer"/>
		/// </summary>
		PropertyContainerType PropertyContainerType { get; }

        /// <summary>
        /// Indexers mirror GetValue and SetValue, by property or by name.
        /// </summary>
        object this[MetaProperty index] { get; set; }
        object this[string index] { get; set; }

		object GetValue(MetaProperty property);
		object GetValue(string property);

		/// <summary>
		/// Writing through a MetaPropertyKey takes a key rather than the property itself, unlike
		/// the other two overloads.
		/// </summary>
		void SetValue(string property, object value);
		void SetValue(MetaProperty metaProperty, object value);
		void SetValue(MetaPropertyKey propertyKey, object value);

		/// <summary>
		/// Clearing drops the assigned value; HasDefaultValue then reports whether the default is
		/// what is read.
		/// </summary>
		void ClearValue(MetaProperty metaProperty);
		void ClearValue(string property);

		bool HasDefaultValue(MetaProperty metaProperty);
		bool HasDefaultValue(string propertyName);

        bool HasValidValue(string property);
        bool HasValidValue(MetaProperty metaProperty);

		/// <summary>
		/// Validates one property only; Validate checks the whole object.
		/// </summary>
		void ValidateProperty(MetaProperty metaProperty);
		void Validate();

        MetaPropertyCollection GetProperties();
        MetaProperty GetProperty(string name);

		/// <summary>
		/// Returns a scope, whose properties then extend this container; RemoveScope takes them
		/// away again.
		/// </summary>
		IPropertyScope AddScope(IPropertyScope scope);
		void RemoveScope(IPropertyScope scope);

		/// <summary>
		/// The overloads with names compare just those properties; the first compares all of them.
		/// </summary>
		bool ContentEquals(IPropertyContainer compareTarget);
		bool ContentEquals(IPropertyContainer compareTarget, params string[] propertyNames);
		bool ContentEquals(IPropertyContainer compareTarget, IEnumerable<string> propertyNames);

		/// <summary>
		/// Exposes this container through the given interface type, which must be a reference type.
		/// </summary>
		TInterface GetDuck<TInterface>() where TInterface : class;
	}
}
