/*
 * Manages the properties of one container: static Permanent and Transient properties live in an
 * array built at construction and indexed by MetaProperty.Index, while Dynamic and Attached
 * properties live in a dictionary keyed by MetaProperty that is created only when first needed.
 * Dynamic properties enter directly through AddDynamicProperty or from a property scope, whose
 * ScopeChanged notifications are routed through ScopeChangedHandler to remove and add entries.
 * GetProperty dispatches on the property kind and registers an Attached property on first access,
 * whereas GetPropertyValue reads an unregistered Attached property as its default without
 * registering it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using WpfRcp.PropertyModel.Properties;
using WpfRcp.PropertyModel.Scope;
using WpfRcp.PropertyModel.Collections;

namespace WpfRcp.PropertyModel.Core
{
	/// <summary>
	/// PropertyManagerのデフォルト実装
	/// </summary>
	[Serializable]
	public class MetaPropertyManager : MetaPropertyManagerBase
	{
		readonly IProperty[] m_Properties;
		/// <summary>
		/// Holds Dynamic and Attached properties; stays null until DynamicProperties is first read,
		/// and the enumeration paths read this field directly so merely listing properties does not
		/// allocate it.
		/// </summary>
		IDictionary<MetaProperty, IProperty> m_DynamicProperties;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="propertyContainer">所有者</param>
		/// <exception cref="ArgumentNullException">propertyContainerがnull</exception>
		public MetaPropertyManager(IPropertyContainer propertyContainer)
			: base(propertyContainer)
		{
			Type type = propertyContainer.GetType();
			var properties = PropertyManager.InitializeStaticProperties(type);
			m_Properties = new IProperty[properties.Count()];
			PropertyMetadata metadata;
			foreach (var property in properties) {
				metadata = property.GetMetadata(type);
				// Indices must lie in 0..Count-1: an index outside that range throws here, and a
				// repeated index overwrites the earlier slot.
				m_Properties[property.Index] = CreateProperty(property, metadata);
			}
		}

		/// <see cref="MetaPropertyManagerBase.EnumerateMetaProperties"/>
		protected override IEnumerable<MetaProperty> EnumerateMetaProperties()
		{
			// Static properties come first in index order, then dynamic ones in dictionary
			// enumeration order.
			foreach (var property in m_Properties)
				yield return property.MetaProperty;
			if (m_DynamicProperties != null)
				foreach (var metaProperty in m_DynamicProperties.Keys)
					yield return metaProperty;
		}

		/// <see cref="MetaPropertyManagerBase.GetDynamicMetaProperties"/>
		public override MetaPropertyCollection GetDynamicMetaProperties()
		{
			if (m_DynamicProperties == null)
				return new MetaPropertyCollection();
			// Keys include Attached entries as well as Dynamic ones, since both are stored in the
			// same dictionary.
			return new MetaPropertyCollection(DynamicProperties.Keys);
		}

		/// <see cref="MetaPropertyManagerBase.AddDynamicProperty"/>
		/// <exception cref="ArgumentNullException">metaPropertyがnull</exception>
		/// <exception cref="ArgumentException">metaPropertyがDynamicではない</exception>
		/// <exception cref="MetaPropertyException">同名のmetaPropertyが存在する、または追加できなかった</exception>
		public override void AddDynamicProperty(MetaProperty metaProperty)
		{
			if (metaProperty == null)
				throw new ArgumentNullException("metaProperty");
			// Any kind other than Permanent and Transient is accepted, so Attached properties are
			// registered through this same path.
			if (metaProperty.PropertyKind == MetaPropertyKind.Permanent ||
				metaProperty.PropertyKind == MetaPropertyKind.Transient) {
				throw new ArgumentException("Given metaProperty is not dynamic.");
			}
			try {
				// Duplicates are detected by name, not identity, against everything
				// GetMetaProperties returns, e.g. a dynamic "Width" is refused when a property
				// named "Width" is already listed; the plain Exception thrown here is caught below
				// and wrapped.
				if (this.GetMetaProperties().Contains(metaProperty, MetaPropertyComparer.NameComparer)) {
					throw new Exception(string.Format(Resources.ExceptionNameAlreadyExists,
						metaProperty.Name));
				}
				// Metadata is requested with no owner type, unlike static properties, whose
				// metadata is resolved for the container type.
				var metadata = metaProperty.GetMetadata(null);
				var property = CreateProperty(metaProperty, metadata);
				DynamicProperties.Add(metaProperty, property);
			} catch (Exception e) {
				// Every failure inside the try, including the duplicate-name case and a key
				// collision in Add, becomes a MetaPropertyException with the cause kept as
				// InnerException.
				throw new MetaPropertyException(
					string.Format(Resources.ExceptionDynamicRegistrationFailed, metaProperty.Name), e);
			}
		}

		/// <see cref="MetaPropertyManagerBase.RemoveDynamicProperty"/>
		/// <exception cref="ArgumentNullException">metaPropertyがnull</exception>
		/// <exception cref="ArgumentException">metaPropertyがDynamicではない</exception>
		/// <exception cref="MetaPropertyException">metaPropertyが見つからなかった</exception>
		/// <exception cref="MetaPropertyException">削除できなかった</exception>
		public override void RemoveDynamicProperty(MetaProperty metaProperty)
		{
			if (metaProperty == null)
				throw new ArgumentNullException("metaProperty");
			if (metaProperty.PropertyKind == MetaPropertyKind.Permanent ||
				metaProperty.PropertyKind == MetaPropertyKind.Transient) {
				throw new ArgumentException("metaProperty");
			}
			// Presence is checked by the dictionary's key equality rather than by name, and
			// reading DynamicProperties here creates the empty dictionary if none exists.
			if (DynamicProperties.ContainsKey(metaProperty) == false) {
				throw new MetaPropertyException(
					string.Format(Resources.ExceptionPropertyNotFound, metaProperty.Name));
			}
			try {
				DynamicProperties.Remove(metaProperty);
			} catch (Exception e) {
				throw new MetaPropertyException(
					string.Format(Resources.ExceptionDynamicUnregistrationFailed, metaProperty.Name), e);
			}
		}

		/// <see cref="MetaPropertyManagerBase.AddPropertyScope"/>
		/// <exception cref="ArgumentNullException">scopeがnull</exception>
		public override void AddPropertyScope(IPropertyScope scope)
		{
			if (scope == null)
				throw new ArgumentNullException("scope");

			// Properties are added one by one; if one add throws, those already added stay
			// registered and the change event is not subscribed.
			foreach (var metaProperty in scope.GetDynamicProperties(this.PropertyContainer)) {
				AddDynamicProperty(metaProperty);
			}
			// Only scopes implementing INotifyScopeChanged can push later changes; others
			// contribute their properties once.
			var sender = (scope as INotifyScopeChanged);
			if (sender != null)
				sender.ScopeChanged += ScopeChangedHandler;
		}

		/// <see cref="MetaPropertyManagerBase.RemovePropertyScope"/>
		/// <exception cref="ArgumentNullException">scopeがnull</exception>
		public override void RemovePropertyScope(IPropertyScope scope)
		{
			if (scope == null)
				throw new ArgumentNullException("scope");

			// Each property the scope returns now must still be registered; one that is not makes
			// RemoveDynamicProperty throw, which ends the loop before the handler is unsubscribed.
			foreach (var metaProperty in scope.GetDynamicProperties(this.PropertyContainer)) {
				RemoveDynamicProperty(metaProperty);
			}
			var sender = (scope as INotifyScopeChanged);
			if (sender != null)
				sender.ScopeChanged -= ScopeChangedHandler;
		}

		/// <summary>
		/// PropertyScopeから通知を受けたときに呼ばれる。
		/// </summary>
		/// <param name="sender">通知オブジェクト</param>
		/// <param name="e">通知引数</param>
		private void ScopeChangedHandler(object sender, ScopeChangedEventArgs e)
		{
			// A change applies when the registration type is a scope type, or when the container
			// is assignable to it, e.g. a registration for a base class Shape reaches a container
			// of type Circle deriving from Shape.
			if (typeof(PropertyScopeBase).IsAssignableFrom(e.RegistrationType) ||
				e.RegistrationType.IsAssignableFrom(this.PropertyContainer.GetType()))
			{
				// Removing happens before adding, so a replacement may carry the old property's name.
				if (e.OldProperty != null)
					RemoveDynamicProperty(e.OldProperty);
				if (e.NewProperty != null)
					AddDynamicProperty(e.NewProperty);
			}
		}

		/// <see cref="MetaPropertyManagerBase.GetProperties"/>
		public override IEnumerable<IProperty> GetProperties()
		{
			foreach (var property in m_Properties)
				yield return property;
			if (m_DynamicProperties != null)
				foreach (var property in m_DynamicProperties.Values)
					yield return property;
		}

		/// <see cref="MetaPropertyManagerBase.GetPropertyValue"/>
		/// <exception cref="ArgumentNullException">metaPropertyがnull</exception>
		/// <exception cref="MetaPropertyException">metaPropertyが見つからなかった</exception>
		public override object GetPropertyValue(MetaProperty metaProperty)
		{
			if (metaProperty == null)
				throw new ArgumentNullException("metaProperty");

			// Attached values are read without registering the property, so reading an unset
			// Attached property adds no entry and returns the default from the metadata for its
			// OwnerType.
			if (metaProperty.PropertyKind == MetaPropertyKind.Attached) {
				IProperty property = GetAttachedPropertyForRead(metaProperty);
				if (property != null)
					return property.Value;
				var metadata = metaProperty.GetMetadata(metaProperty.OwnerType);
				return this.GetDefaultValue(metaProperty, metadata);
			} else {
				return GetProperty(metaProperty).Value;
			}
		}

		/// <see cref="MetaPropertyManagerBase.GetProperty"/>
		/// <exception cref="ArgumentNullException">propertyがnull</exception>
		/// <exception cref="MetaPropertyException">propertyが見つからなかった</exception>
		public override IProperty GetProperty(MetaProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");

			// Permanent and Transient resolve through the same array, Dynamic must already be
			// registered, Attached is registered on first access, and an unknown kind yields null.
			switch (property.PropertyKind) {
				case MetaPropertyKind.Permanent:
					return GetPermanentProperty(property);
				case MetaPropertyKind.Transient:
					return GetTransientProperty(property);
				case MetaPropertyKind.Dynamic:
					return GetDynamicProperty(property);
				case MetaPropertyKind.Attached:
					return GetAttachedProperty(property);
				default:
					return null;
			}
		}

		/// <summary>
		/// パーマネントプロパティを取得する。
		/// </summary>
		/// <param name="property">プロパティ情報</param>
		/// <returns>プロパティ</returns>
		/// <exception cref="MetaPropertyException">見つからなかった</exception>
		private IProperty GetPermanentProperty(MetaProperty property)
		{
			try {
				// An Index past the array end, e.g. 4 with four static properties, becomes
				// MetaPropertyException naming the property.
				return m_Properties[property.Index];
			} catch (IndexOutOfRangeException e) {
				throw new MetaPropertyException(
					string.Format(Resources.ExceptionPropertyNotFound, property.Name), e);
			}
		}

		/// <summary>
		/// ダイナミックプロパティを取得する。
		/// </summary>
		/// <param name="property">プロパティ情報</param>
		/// <returns>プロパティ</returns>
		/// <exception cref="MetaPropertyException">見つからなかった</exception>
		private IProperty GetDynamicProperty(MetaProperty property)
		{
			try {
				// A missing key raises KeyNotFoundException from the dictionary, reported as
				// MetaPropertyException naming the property.
				return DynamicProperties[property];
			} catch (Exception e) {
				throw new MetaPropertyException(
					string.Format(Resources.ExceptionPropertyNotFound, property.Name), e);
			}
		}

		/// <summary>
		/// 読み取り目的で添付プロパティを取得する。
		/// </summary>
		/// <param name="property">プロパティ情報</param>
		/// <returns>プロパティ情報</returns>
		private IProperty GetAttachedPropertyForRead(MetaProperty property)
		{
			// Going through DynamicProperties allocates the empty dictionary if none exists, but
			// this read never adds an entry.
			if (DynamicProperties.ContainsKey(property))
				return DynamicProperties[property];
			return null;
		}

		/// <summary>
		/// 添付プロパティを取得する。
		/// </summary>
		/// <param name="property">プロパティ情報</param>
		/// <returns>プロパティ情報</returns>
		private IProperty GetAttachedProperty(MetaProperty property)
		{
			try {
				// First access registers the Attached property, so calling GetProperty on an
				// Attached property changes the dynamic set.
				if (DynamicProperties.ContainsKey(property) == false)
					AddDynamicProperty(property);
				return DynamicProperties[property];
			} catch (MetaPropertyException) {
				// MetaPropertyException from AddDynamicProperty is rethrown as is, so it is not
				// wrapped twice.
				throw;
			} catch (Exception e) {
				throw new MetaPropertyException(
					string.Format(Resources.ExceptionPropertyNotFound, property.Name), e);
			}
		}

		/// <summary>
		/// トランジエントプロパティを取得する。
		/// </summary>
		/// <param name="property">プロパティ情報</param>
		/// <returns>プロパティ</returns>
		/// <exception cref="MetaPropertyException">見つからなかった</exception>
		private IProperty GetTransientProperty(MetaProperty property)
		{
			try {
				return m_Properties[property.Index];
			} catch (IndexOutOfRangeException e) {
				throw new MetaPropertyException(
					string.Format(Resources.ExceptionPropertyNotFound, property.Name), e);
			}
		}

		/// <summary>
		/// ダイナミックプロパティを返す。
		/// </summary>
		private IDictionary<MetaProperty, IProperty> DynamicProperties {
			get {
				// Created lazily on first access through this property; callers that only
				// enumerate check m_DynamicProperties directly instead.
				if (m_DynamicProperties == null)
					m_DynamicProperties = new Dictionary<MetaProperty, IProperty>();
				return m_DynamicProperties;
			}
		}

		/// <summary>
		/// 静的プロパティが登録されていることを確認する。
		/// </summary>
		/// <param name="property">プロパティ情報</param>
		/// <exception cref="MetaPropertyException">見つからなかった</exception>
		[Conditional("DEBUG")]
		private void EnsureStaticProperty(MetaProperty property)
		{
			// Calls are dropped unless DEBUG is defined; when run, it scans every static slot with
			// Equals and lets other kinds pass unchecked.
			if (property.PropertyKind == MetaPropertyKind.Permanent ||
				property.PropertyKind == MetaPropertyKind.Transient)
			{
				foreach (var p in m_Properties)
					if (p.MetaProperty.Equals(property))
						return;
				throw new MetaPropertyException(
					string.Format(Resources.ExceptionPropertyNotFound, property.Name));
			}
		}
	}
}
