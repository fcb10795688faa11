using System;
using System.Collections.Generic;

namespace WpfRcp.PropertyModel
{
    /// <summary>
    /// Represents a collection of recipe properties meta-information.
    /// </summary>
    [Serializable]
    public class MetaPropertyCollection : List<MetaProperty>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MetaPropertyCollection"/> class.
        /// </summary>
        public MetaPropertyCollection()
        {    
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetaPropertyCollection"/> class with the specified content.
        /// </summary>
        /// <param name="properties">Meta-properties added to underlying data store.</param>
        public MetaPropertyCollection( IEnumerable<MetaProperty> properties )
        {
            // Copies the sequence in order. List<T>.AddRange throws ArgumentNullException when
            // properties is null.
            AddRange( properties );
        }
    }
}
