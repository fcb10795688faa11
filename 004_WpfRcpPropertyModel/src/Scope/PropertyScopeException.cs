/*
 * Exception type with an optional message and inner exception, marked serializable so it can be
 * rebuilt from serialized data.
 */
using System;

namespace WpfRcp.PropertyModel.Scope
{
    [Serializable]
    public class PropertyScopeException : Exception
    {
        public PropertyScopeException()
        {
            
        }

        public PropertyScopeException(string message) : base(message)
        {
        }

        public PropertyScopeException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// The serialization runtime calls this to restore the exception's base state from the
        /// stored info.
        /// </summary>
        protected PropertyScopeException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
