using System;
using System.Runtime.Serialization;

namespace WpfRcp.PropertyModel
{
    /// <summary>
    /// Property container exception.
    /// </summary>
    [Serializable]
    public class PropertyContainerException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyContainerException"/> class with the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public PropertyContainerException( string message )
            : base( message )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyContainerException"/> class with the specified content.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner exception.</param>
        public PropertyContainerException( string message, Exception inner )
            : base( message, inner )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyContainerException"/> class with the specified content.
        /// </summary>
        /// <param name="info">SerializationInfo for serialiation.</param>
        /// <param name="context">StreamingContext for serialization</param>
        protected PropertyContainerException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }
}
