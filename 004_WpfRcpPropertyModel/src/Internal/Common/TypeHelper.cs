/*
 * Reads property metadata from lambda expressions such as x => x.Name and picks the most derived
 * type from a set. Every property overload funnels into GetPropertyInternal, which unwraps an
 * optional conversion and returns the PropertyInfo of the accessed member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace WpfRcp.PropertyModel.Internal.Common
{
    internal static class TypeHelper
    {
        /// <summary>
        /// The body must be a property access, optionally inside a conversion; a method call, field
        /// access or constant fails one of the casts with InvalidCastException.
        /// </summary>
        private static PropertyInfo GetPropertyInternal(LambdaExpression propertyAccessor)
        {
            MemberExpression memberExpression;
            
            // check if this property accessor is nested inside unary expression.
            // For example "x => (object)x.MyProperty"
            if(propertyAccessor.Body is UnaryExpression)
            {
                UnaryExpression unaryExpression = (UnaryExpression)propertyAccessor.Body;
                memberExpression = (MemberExpression)unaryExpression.Operand;
            }
            else
            {
                memberExpression = (MemberExpression)propertyAccessor.Body;
            }

            return (PropertyInfo)memberExpression.Member;
        }

        public static Type GetPropertyType<TObject>(Expression<Func<TObject, object>> propertyAccessor)
        {
            return GetPropertyInternal(propertyAccessor).PropertyType;
        }
        
        public static string GetPropertyName<TObject>(Expression<Func<TObject, object>> propertyAccessor)
        {
            return GetPropertyInternal(propertyAccessor).Name;
        }

        public static string GetPropertyName<TObject, T>(Expression<Func<TObject, T>> propertyAccessor)
        {
            return GetPropertyInternal(propertyAccessor).Name;
        }

        public static string GetPropertyName<T>(Expression<Func<T>> propertyAccessor)
        {
            return GetPropertyInternal(propertyAccessor).Name;
        }

        public static PropertyInfo GetProperty<TObject>(Expression<Func<TObject, object>> propertyAccessor)
        {
            return GetPropertyInternal(propertyAccessor);
        }

        public static PropertyInfo GetProperty<TObject, T>(Expression<Func<TObject, T>> propertyAccessor)
        {
            return GetPropertyInternal(propertyAccessor);
        }

        public static PropertyInfo GetProperty<T>(Expression<Func<T>> propertyAccessor)
        {
            return GetPropertyInternal(propertyAccessor);
        }

        /// <summary>
        /// Returns the first type that can be assigned to every other type in the set, or null when
        /// the set is empty or no such type exists. Example: {object, string} gives string, while
        /// {string, int} gives null because neither derives from the other.
        /// </summary>
        public static Type GetMostDerievedType(IEnumerable<Type> types)
        {
            if(types.Count() == 0)
            {
                return null;
            }

            if(types.Count() == 1)
            {
                // With one type there is nothing to compare, so it is returned as is.
                return types.Single();
            }

            List<Type> typeList = new List<Type>(types);

            for(int i = 0; i < typeList.Count; i++)
            {
                bool isMostDerievedType = true;

                for(int j = 0; j < typeList.Count; j++)
                {
                    // Equal entries are skipped, so duplicates such as {string, string, object}
                    // still yield string.
                    if(typeList[i] == typeList[j])
                    {
                        continue;
                    }

                    if(typeList[j].IsAssignableFrom(typeList[i]))
                    {
                        continue;
                    }

                    isMostDerievedType = false;
                    break;
                }

                if(isMostDerievedType)
                {
                    return typeList[i];
                }
            }

            return null;
        }
    }
}
