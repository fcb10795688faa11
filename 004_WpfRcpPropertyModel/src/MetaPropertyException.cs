using System;
using System.Runtime.Serialization;

namespace WpfRcp.PropertyModel
{
    /// <summary>
    /// Meta property exception.
    /// </summary>
    [Serializable]
    public class MetaPropertyException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MetaPropertyException"/> class.
        /// </summary>
        public MetaPropertyException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetaPropertyException"/> class with the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public MetaPropertyException( string message )
            : base( message )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetaPropertyException"/> class with the specified content.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner exception.</param>
        public MetaPropertyException( string message, Exception inner )
            : base( message, inner )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetaPropertyException"/> class with the specified content.
        /// </summary>
        /// <param name="info">SerializationInfo for serialiation.</param>
        /// <param name="context">StreamingContext for serialization</param>
        protected MetaPropertyException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }
}
