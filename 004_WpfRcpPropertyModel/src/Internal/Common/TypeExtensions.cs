/*
 * Extension wrappers that let a property's name or type be read from a lambda through a Type
 * value; both delegate to TypeHelper, which reads only the expression.
 */
#region

using System;
using System.Linq.Expressions;
using System.Reflection;

#endregion

namespace WpfRcp.PropertyModel.Internal.Common
{
    internal static class TypeExtensions
    {
        public static string GetPropertyName<T>(this Type type, Expression<Func<T, object>> property)
        {
            return TypeHelper.GetPropertyName(property);
        }

        public static Type GetPropertyType<T>(this Type type, Expression<Func<T, object>> property)
        {
            return TypeHelper.GetPropertyType(property);
        }
    }
}
