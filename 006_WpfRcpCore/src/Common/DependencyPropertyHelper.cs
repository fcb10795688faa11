/*
 * Registers dependency properties for an owner type, taking the property's name and type from a
 * lambda over that owner instead of from string and Type arguments. Each overload passes the
 * expression to GetPropertyName and GetPropertyType on typeof(TOwner). It hands their results,
 * with TOwner as owner, to the matching DependencyProperty.Register or RegisterReadOnly overload.
 * The optional metadata and validation callback are passed through unchanged.
 */
using System;
using System.Linq.Expressions;
using System.Windows;

namespace WpfRcp.Core.Common {
    public static class DependencyPropertyHelper {
        #region Register-methods

        /// <summary>
        /// The expression is typed Func&lt;TOwner, object&gt;, so the property type cannot come
        /// from the lambda's return type; it comes from GetPropertyType.
        /// </summary>
        public static DependencyProperty Register<TOwner>(Expression<Func<TOwner, object>> property) {
            return DependencyProperty.Register(typeof(TOwner).GetPropertyName<TOwner>(property), typeof(TOwner).GetPropertyType<TOwner>(property), typeof(TOwner));
        }

        public static DependencyProperty Register<TOwner>(Expression<Func<TOwner, object>> property, PropertyMetadata metadata) {
            return DependencyProperty.Register(typeof(TOwner).GetPropertyName<TOwner>(property), typeof(TOwner).GetPropertyType<TOwner>(property), typeof(TOwner), metadata);
        }

        public static DependencyProperty Register<TOwner>(Expression<Func<TOwner, object>> property, PropertyMetadata metadata, ValidateValueCallback validateValueCallback) {
            return DependencyProperty.Register(typeof(TOwner).GetPropertyName<TOwner>(property), typeof(TOwner).GetPropertyType<TOwner>(property), typeof(TOwner), metadata, validateValueCallback);
        }

        /// <summary>
        /// Read-only variants return the DependencyPropertyKey, which the owner must keep in order
        /// to set the value; the public DependencyProperty is taken from that key.
        /// </summary>
        public static DependencyPropertyKey RegisterReadOnly<TOwner>(Expression<Func<TOwner, object>> property, PropertyMetadata metadata) {
            return DependencyProperty.RegisterReadOnly(typeof(TOwner).GetPropertyName<TOwner>(property), typeof(TOwner).GetPropertyType<TOwner>(property), typeof(TOwner), metadata);
        }

        public static DependencyPropertyKey RegisterReadOnly<TOwner>(Expression<Func<TOwner, object>> property, PropertyMetadata metadata, ValidateValueCallback validateValueCallback) {
            return DependencyProperty.RegisterReadOnly(typeof(TOwner).GetPropertyName<TOwner>(property), typeof(TOwner).GetPropertyType<TOwner>(property), typeof(TOwner), metadata, validateValueCallback);
        }
        #endregion
    }
}
