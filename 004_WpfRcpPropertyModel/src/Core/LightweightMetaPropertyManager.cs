/*
 * Holds one IProperty per static property of the container's runtime type, built once in the
 * constructor and stored in an array indexed by each MetaProperty's Index. Lookups of Permanent
 * and Transient properties are direct array reads. Dynamic and Attached kinds, dynamic
 * registration and property scopes are all rejected with NotSupportedException, and the dynamic
 * set is always reported as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using WpfRcp.PropertyModel.Properties;

namespace WpfRcp.PropertyModel.Core
{
	/// <summary>
	/// 軽量版PropertyManagerクラス。
	/// 静的プロパティしか持たないインスタンスに限って使用可
	/// </summary>
	[Serializable]
	public class LightweightMetaPropertyManager : MetaPropertyManagerBase
	{
		/// <summary>
		/// Slot i holds the property whose MetaProperty.Index is i; the array is filled once in the
		/// constructor and its length equals the number of static properties found for the
		/// container type.
		/// </summary>
		readonly IProperty[] m_Properties;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="propertyContainer">所有者</param>
		/// <exception cref="ArgumentNullException">propertyContainerがnull</exception>
		public LightweightMetaPropertyManager(IPropertyContainer propertyContainer) :
			base(propertyContainer)
		{
			if (propertyContainer == null)
				throw new ArgumentNullException("propertyContainer");

			Type type = propertyContainer.GetType();
			var properties = PropertyManager.InitializeStaticProperties(type);
			m_Properties = new IProperty[properties.Count()];
			PropertyMetadata metadata;
			foreach (var property in properties) {
				// Metadata is looked up for the container's runtime type rather than the declaring
				// type, so a derived container gets its own metadata.
				metadata = property.GetMetadata(type);
				// Placement by Index relies on the indices being 0..Count-1: an index at or past
				// Count throws IndexOutOfRangeException here, and a repeated index overwrites the
				// earlier slot.
				m_Properties[property.Index] = CreateProperty(property, metadata);
			}
		}

		/// <see cref="MetaPropertyManagerBase.EnumerateMetaProperties"/>
		protected override IEnumerable<MetaProperty> EnumerateMetaProperties()
		{
			foreach (var property in m_Properties)
				yield return property.MetaProperty;
		}

		/// <see cref="MetaPropertyManagerBase.GetDynamicMetaProperties"/>
		public override MetaPropertyCollection GetDynamicMetaProperties()
		{
			// A new empty collection is returned on each call, since this manager never holds
			// dynamic properties.
			return new MetaPropertyCollection();
		}

		/// <see cref="MetaPropertyManagerBase.AddDynamicProperty"/>
		/// <exception cref="NotSupportedException">常にスローされる</exception>
		public override void AddDynamicProperty(MetaProperty metaProperty)
		{
			throw new NotSupportedException();
		}

		/// <see cref="MetaPropertyManagerBase.RemoveDynamicProperty"/>
		/// <exception cref="NotSupportedException">常にスローされる</exception>
		public override void RemoveDynamicProperty(MetaProperty metaProperty)
		{
			throw new NotSupportedException();
		}

		/// <see cref="MetaPropertyManagerBase.AddPropertyScope"/>
		/// <exception cref="NotSupportedException">常にスローされる</exception>
		public override void AddPropertyScope(Scope.IPropertyScope scope)
		{
			throw new NotSupportedException();
		}

		/// <see cref="MetaPropertyManagerBase.RemovePropertyScope"/>
		/// <exception cref="NotSupportedException">常にスローされる</exception>
		public override void RemovePropertyScope(Scope.IPropertyScope scope)
		{
			throw new NotSupportedException();
		}

		/// <see cref="MetaPropertyManagerBase.GetProperties"/>
		public override IEnumerable<IProperty> GetProperties()
		{
			foreach (var property in m_Properties)
				yield return property;
		}

		/// <see cref="MetaPropertyManagerBase.GetPropertyValue"/>
		/// <exception cref="ArgumentNullException">metaPropertyがnull</exception>
		/// <exception cref="MetaPropertyException">metaPropertyが見つからなかった</exception>
		public override object GetPropertyValue(MetaProperty metaProperty)
		{
			if (metaProperty == null)
				throw new ArgumentNullException("metaProperty");

			return GetProperty(metaProperty).Value;
		}

		/// <see cref="MetaPropertyManagerBase.GetProperty"/>
		/// <exception cref="ArgumentNullException">propertyがnull</exception>
		/// <exception cref="NotSupportedException">Dynamicのプロパティが渡された</exception>
		/// <exception cref="MetaPropertyException">propertyが見つからなかった</exception>
		public override IProperty GetProperty(MetaProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");

			// Permanent and Transient share the one array, Dynamic and Attached are rejected, and
			// any other kind yields null.
			switch (property.PropertyKind) {
				case MetaPropertyKind.Permanent:
				case MetaPropertyKind.Transient:
					return GetStaticProperty(property);
				case MetaPropertyKind.Dynamic:
				case MetaPropertyKind.Attached:
					throw new NotSupportedException();
				default:
					return null;
			}
		}

		/// <summary>
		/// 静的プロパティからプロパティを返す。
		/// </summary>
		/// <param name="property">プロパティ情報</param>
		/// <returns>プロパティ</returns>
		/// <exception cref="MetaPropertyException">propertyが見つからなかった</exception>
		private IProperty GetStaticProperty(MetaProperty property)
		{
			try {
				return m_Properties[property.Index];
			} catch (IndexOutOfRangeException e) {
				// An Index beyond the array, e.g. Index 5 on a container with 3 static properties,
				// surfaces as MetaPropertyException naming the property, with the index error kept
				// as InnerException.
				throw new MetaPropertyException(
					string.Format(Resources.ExceptionPropertyNotFound, property.Name), e);
			}
		}


		/// <summary>
		/// 静的プロパティが登録されていることを確認する。
		/// </summary>
		/// <param name="property">プロパティ情報</param>
		/// <exception cref="MetaPropertyException">propertyが見つからなかった</exception>
		[Conditional("DEBUG")]
		private void EnsureStaticProperty(MetaProperty property)
		{
			// Calls to this method are dropped unless DEBUG is defined; when it runs it scans
			// every slot with Equals, and properties of other kinds pass without any check.
			if (property.PropertyKind == MetaPropertyKind.Permanent ||
				property.PropertyKind == MetaPropertyKind.Transient) {
				foreach (var p in m_Properties)
					if (p.MetaProperty.Equals(property))
						return;
				throw new MetaPropertyException(
					string.Format(Resources.ExceptionPropertyNotFound, property.Name));
			}
		}
	}
}
