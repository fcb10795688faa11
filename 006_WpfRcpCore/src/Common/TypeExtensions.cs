using System;
using System.Linq.Expressions;
using System.Reflection;

namespace WpfRcp.Core.Common
{
    /// <summary>
    /// Reads the property of a lambda such as x =&gt; x.Name; the Type receiver only gives the
    /// call a place.
    /// </summary>
    public static class TypeExtensions
    {
        public static string GetPropertyName<T>(this Type type, Expression<Func<T, object>> property)
        {
            return GetProperty(property).Name;
        }

        public static Type GetPropertyType<T>(this Type type, Expression<Func<T, object>> property)
        {
            return GetProperty(property).PropertyType;
        }

        /// <summary>
        /// Accepts a member access, optionally wrapped in one conversion, such as x =&gt; (object)x.Count.
        /// </summary>
        private static PropertyInfo GetProperty(LambdaExpression property)
        {
            var body = property.Body;
            var unary = body as UnaryExpression;
            if (unary != null)
                body = unary.Operand;
            return (PropertyInfo)((MemberExpression)body).Member;
        }
    }
}
