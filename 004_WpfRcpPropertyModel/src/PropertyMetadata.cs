using System;

namespace WpfRcp.PropertyModel
{
    /// <summary>
    /// This object provides information about a <see
    /// cref="MetaProperty"/>'s behaviors.
    /// </summary>
    [Serializable]
    public class PropertyMetadata
    {
        private AssociationSync m_AssociationSync;

        private string m_DisplayName;


        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="PropertyMetadata"/> class.
        /// </summary>
        public PropertyMetadata()
            : this(PropertyOptions.Matchable | PropertyOptions.UIVisible)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="PropertyMetadata"/> class.
        /// </summary>
        /// <param name="options">
        /// The options indicating behaviors of the registered <see
        /// cref="MetaProperty"/>.
        /// </param>
        public PropertyMetadata(PropertyOptions options)
        {
            Options = options;
        }

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="PropertyMetadata"/> class.
        /// </summary>
        /// <param name="sync">
        /// Deletage instance that handles relation between properties.
        /// </param>
        public PropertyMetadata(AssociationSync sync)
            : this()
        {
            AssociationSync = sync;
        }

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="PropertyMetadata"/> class.
        /// </summary>
        /// <param name="propertyChanged">
        /// The StatePropertyHandler delegate instanse.
        /// </param>
        public PropertyMetadata(PropertyChangedCallback propertyChanged)
            : this()
        {
             PropertyChanged = propertyChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="PropertyMetadata"/> class.
        /// </summary>
        /// <param name="propertyChanged">
        /// The StatePropertyHandler delegate instanse.
        /// </param>
        /// <param name="coerceValue">
        /// The CoerceValueCallback delegate instance.
        /// </param>
        public PropertyMetadata(PropertyChangedCallback propertyChanged, CoerceValueCallback coerceValue)
            : this()
        {
            PropertyChanged = propertyChanged;
            CoerceValue = coerceValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="PropertyMetadata"/> class.
        /// </summary>
        /// <param name="propertyChanged">
        /// The StatePropertyHandler delegate instanse.
        /// </param>
        /// <param name="coerceValue">
        /// The CoerceValueCallback delegate instance.
        /// </param>
        /// <param name="options">
        /// The options indicating behaviors of the registered <see
        /// cref="MetaProperty"/>.
        /// </param>
        public PropertyMetadata(PropertyChangedCallback propertyChanged, CoerceValueCallback coerceValue,  PropertyOptions options)
        {
            PropertyChanged = propertyChanged;
            CoerceValue = coerceValue;
            Options = options;
        }


        /// <summary>
        /// Gets or sets a default value of the associated <see
        /// cref="MetaProperty"/>.
        /// </summary>
        /// <value>
        /// The default value of the registered <see
        /// cref="MetaProperty"/>. Default is null.
        /// </value>
        public object DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets a default value callback of the associated <see
        /// cref="MetaProperty"/>.
        /// </summary>
        /// <value>
        /// The default value of the registered <see
        /// cref="MetaProperty"/>. Default is null.
        /// </value>
        public Func<object> DefaultValueCallback { get; set; }


        /// <summary>
        /// Gets or sets display name of the associated <see cref="MetaProperty"/>.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // When a callback is set it always wins over the stored name, which lets the name
                // be computed on each read.
                if (DisplayNameCallback != null)
                    return DisplayNameCallback();
                return m_DisplayName;
            }
            set
            {
                m_DisplayName = value;
            }
        }

        /// <summary>
        /// Sets display name callback of the associated <see cref="MetaProperty"/>.
        /// </summary>
        public Func<string> DisplayNameCallback { private get; set; }

        /// <summary>
        /// The options flag instance.
        /// </summary>
        private PropertyOptions Options { get; set; }

        /// <summary>
        /// Gets or sets a value which determines association behaviour of "this" <see cref="MetaProperty"/>
        /// </summary>
        public AssociationSync AssociationSync
        {
            get
            {
                return m_AssociationSync;
            }
            set
            {
                // The association can be set only once; a second assignment of any value,
                // including null, throws once a non-null value has been set.
                if (m_AssociationSync != null)
                {
                    throw new InvalidOperationException();
                }
                m_AssociationSync = value;
            }
        }

        /// <summary>
        /// Gets the delegate that should handle state change of the
        /// value in the associated <see
        /// cref="MetaProperty"/>.
        /// </summary>
        internal PropertyChangedCallback PropertyChanged { get; private set; }

        /// <summary>
        /// Gets the delegate that should coerce value of the
        /// associated <see cref="MetaProperty"/>.
        /// </summary>
        internal CoerceValueCallback CoerceValue { get; private set; }
        
        /// <summary>
        /// Determines whether the current metadata contains flags.
        /// </summary>
        /// <param name="options">
        /// The options flags to find.
        /// </param>
        /// <returns>
        /// Returns true if the options flags were found.
        /// </returns>
        public bool ContainsOption(PropertyOptions options)
        {
            // All requested flags must be present; passing several flags asks for all of them, not
            // any one. Passing no flags always returns true.
            return (Options & options) == options;
        }
    }
}
