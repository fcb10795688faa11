using System;
using System.Collections.Generic;
using System.Diagnostics;
using WpfRcp.PropertyModel.Internal.Common;
using WpfRcp.PropertyModel.Properties;
using WpfRcp.PropertyModel.Validation;

namespace WpfRcp.PropertyModel
{
    /// <summary>
    /// Defines meta-information about a property of a model.
    /// </summary>
    [Serializable]
    [DebuggerDisplay( "Name = {Name}, PropertyType = {PropertyType}, Type = {Type}, OwnerType = {OwnerType}" )]
    public sealed class MetaProperty : IEquatable<MetaProperty>
    {
        #region Constants

        /// <summary>
        /// Unset value used to detect transient properties that are yet to be computed.
        /// </summary>
        public static readonly object UnsetValue = new object();

        /// <summary>
        /// Unknown value returned by custom implementations of <see cref="IMetaPropertyManager"/> to indicate 
        /// an uninitialized or unset value.
        /// </summary>
        public static readonly object UnknownValue = new object();

        #endregion

        #region Fields

        /// <summary>
        /// Maps each type to the metadata registered or overridden for it. The owner type's entry
        /// is added in the constructor, and OverrideMetadata refuses types already present, so an
        /// entry is never replaced.
        /// </summary>
        private readonly Dictionary<Type, PropertyMetadata> m_Metadata;
        private readonly MetaPropertyOptions m_Options;

        #endregion


        private MetaProperty( string name, Type propertyType, Type ownerType, bool readOnly, MetaPropertyKind kind,
                              TransientPropertyCallback callback, PropertyMetadata metadata,
                              MetaPropertyOptions options )
        {
            ValidationRules = new RuleList();
            DependentTransientProperties = new List<MetaProperty>();

            Name = name;
            PropertyType = propertyType;
            OwnerType = ownerType;
            IsReadOnly = readOnly;
            // Stays at -1 until code in this assembly assigns it through the internal setter.
            Index = -1;
            Callback = callback;
            PropertyKind = kind;
            // The owner entry is always present, so the DisplayName lookup for OwnerType always
            // finds a key.
            m_Metadata = new Dictionary<Type, PropertyMetadata> { { ownerType, metadata } };
            m_Options = options;
        }

        #region Methods

        /// <summary>
        /// The constructor is private, so these factories are the only way to create a
        /// meta-property. Permanent properties take their read-only flag from the caller and never
        /// carry a callback.
        /// </summary>
        internal static MetaProperty CreatePermanent( string name, Type propertyType, Type ownerType,
                                                      bool readOnly, PropertyMetadata metadata,
                                                      MetaPropertyOptions options )
        {
            return new MetaProperty( name, propertyType, ownerType, readOnly, MetaPropertyKind.Permanent,
                                     null, metadata, options );
        }

        /// <summary>
        /// Transient properties are always read-only and are the only kind created with a callback.
        /// </summary>
        internal static MetaProperty CreateTransient( string name, Type propertyType,
                                                      Type ownerType, TransientPropertyCallback callback,
                                                      PropertyMetadata metadata, MetaPropertyOptions options )
        {
            return new MetaProperty( name, propertyType, ownerType, true,
                                     MetaPropertyKind.Transient, callback, metadata, options );
        }

        /// <summary>
        /// Dynamic properties are always writable, and their metadata is always resolved against
        /// the owner type.
        /// </summary>
        internal static MetaProperty CreateDynamic( string name, Type propertyType, Type ownerType,
                                                    PropertyMetadata metadata, MetaPropertyOptions options )
        {
            return new MetaProperty( name, propertyType, ownerType, false, MetaPropertyKind.Dynamic,
                                     null, metadata, options );
        }

        /// <summary>
        /// Same as CreateDynamic, but flagged as scoped. The kind stays Dynamic, so metadata lookup
        /// and OverrideMetadata treat it exactly like any other dynamic property.
        /// </summary>
        internal static MetaProperty CreateDynamicScoped( string name, Type propertyType, Type ownerType,
                                                          PropertyMetadata metadata, MetaPropertyOptions options )
        {
            return new MetaProperty( name, propertyType, ownerType, false, MetaPropertyKind.Dynamic,
                                     null, metadata, options ) { IsScoped = true };
        }

        /// <summary>
        /// Attached properties are writable and cannot have their metadata overridden.
        /// </summary>
        internal static MetaProperty CreateAttached( string name, Type propertyType, Type ownerType,
                                                     PropertyMetadata metadata, MetaPropertyOptions options )
        {
            return new MetaProperty( name, propertyType, ownerType, false, MetaPropertyKind.Attached,
                                     null, metadata, options );
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name of the property that is unique within the type.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The display name of the property. Note that the display name is stored separately for each owner.
        /// </summary>
        public string DisplayName
        {
            get
            {
                PropertyMetadata md = GetMetadata( OwnerType );
                // Falls back to Name when the owner's metadata has a null or empty display name.
                return string.IsNullOrEmpty( md.DisplayName ) ? Name : md.DisplayName;
            }
        }

        /// <summary>
        /// The declared .NET type of the property value.
        /// </summary>
        public Type PropertyType { get; private set; }

        /// <summary>
        /// Owner model type for which this property is initially registered.
        /// </summary>
        public Type OwnerType { get; private set; }

        /// <summary>
        /// If this property is read only.
        /// </summary>
        public bool IsReadOnly { get; private set; }

        /// <summary>
        /// If this property can be validated.
        /// </summary>
        public bool IsValidatable
        {
            // Non-validatable only when every bit of that option is set in the options.
            get { return !ContainsOption( MetaPropertyOptions.NonValidatable ); }
        }

        /// <summary>
        /// If this overrides are allowed for this property. Note that overrides are not forbidden by default.
        /// </summary>
        public bool CanOverrideMetadata
        {
            get { return !ContainsOption( MetaPropertyOptions.Sealed ); }
        }

        /// <summary>
        /// Property type.
        /// </summary>
        public MetaPropertyKind PropertyKind { get; private set; }

        public bool IsScoped { get; private set; }

        internal RuleList ValidationRules { get; private set; }

        internal int Index { get; set; }

        internal TransientPropertyCallback Callback { get; private set; }

        internal IList<MetaProperty> DependentTransientProperties { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the meta-data for the specified type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>The meta-data.</returns>
        /// <remarks>
        ///   <para>Attached and dynamic meta-properties are always considered to belong to the owner type.</para>
        ///   <para>Otherwise the specified type is probed first. If no meta-data was found for the type, the type inheritance tree gets traversed bottom up.</para>
        /// </remarks>
        public PropertyMetadata GetMetadata( Type type )
        {
            // Dynamic and attached properties ignore the requested type and always resolve against
            // the owner.
            if( PropertyKind == MetaPropertyKind.Dynamic 
                || PropertyKind == MetaPropertyKind.Attached )
            {
                type = OwnerType;
            }

            // For C : B : PropertyContainer with metadata only for B, requesting C checks C, then
            // B, and returns B's entry. The walk stops before PropertyContainer and returns null
            // when nothing matches. The type must not be null, because Dictionary.ContainsKey
            // throws on a null key.
            do
            {
                if( m_Metadata.ContainsKey( type ) )
                {
                    return m_Metadata[type];
                }
                type = type.BaseType;
            }
            while( type != null && type != typeof (PropertyContainer) );
            
            return null;
        }

        public PropertyMetadata GetMetadata()
        {
            // The key chosen by the helper must be one of the registered types, or the indexer
            // throws KeyNotFoundException.
            Type t = TypeHelper.GetMostDerievedType( m_Metadata.Keys );
            return m_Metadata[ t ];
        }

        /// <summary>
        /// Gets the hierarchy of meta-data objects for the provided type. This includes meta-data for the type itself and for its parent
        /// types upwards until, but not including, PropertyContainer.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>List of property meta-data objects including the provided type and all of its parents.</returns>
        public IEnumerable<PropertyMetadata> GetMetadataHierarchy( Type type )
        {
            // This is a lazy iterator, so none of this runs until the result is enumerated.
            // Entries are yielded from the most derived type towards the base.
            if( PropertyKind == MetaPropertyKind.Dynamic 
                || PropertyKind == MetaPropertyKind.Attached )
            {
                type = OwnerType;
            }

            do
            {
                if( m_Metadata.ContainsKey( type ) )
                {
                    yield return m_Metadata[type];
                }
                type = type.BaseType;
            }
            while( type != null && type != typeof (PropertyContainer) );
        }

        /// <summary>
        /// The checks run in this order, so a sealed property reports the sealed error even if it
        /// is also dynamic or attached. Scoped properties are Dynamic and are rejected as well.
        /// </summary>
        public void OverrideMetadata( Type ownerType, PropertyMetadata metadata )
        {
            if( !CanOverrideMetadata )
            {
                throw new MetaPropertyException( string.Format( Resources.ExceptionCannotOverrideMetadata, Name ) );
            }

            if( PropertyKind == MetaPropertyKind.Dynamic )
            {
                throw new MetaPropertyException( string.Format( Resources.ExceptionCannotOverrideMetadataDynamic, Name ) );
            }

            if( PropertyKind == MetaPropertyKind.Attached )
            {
                throw new MetaPropertyException( string.Format( Resources.ExceptionCannotOverrideMetadataAttached, Name ) );
            }

            if( m_Metadata.ContainsKey( ownerType ) )
            {
                throw new MetaPropertyException( string.Format( Resources.ExceptionCannotOverrideMetadataForExistingType, ownerType.Name, Name ) );
            }

            m_Metadata.Add( ownerType, metadata );
        }

        private bool ContainsOption( MetaPropertyOptions options )
        {
            // True only when every bit in options is set. Passing an empty option set always
            // yields true.
            return ( m_Options & options ) == options;
        }

        #endregion

        #region Equality

        /// <summary>
        /// Static object.Equals handles null and reference identity, then dispatches to the
        /// override below.
        /// </summary>
        bool IEquatable<MetaProperty>.Equals( MetaProperty other )
        {
            return Equals( this, other );
        }

        /// <summary>
        /// Determines whether the specified <see cref="MetaProperty"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="MetaProperty"/> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <see cref="MetaProperty"/> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals( object obj )
        {
            if( ReferenceEquals( null, obj ) )
            {
                return false;
            }

            if( ReferenceEquals( this, obj ) )
            {
                return true;
            }

            if( obj.GetType() != typeof (MetaProperty) )
            {
                return false;
            }

            var other = (MetaProperty) obj;

            // Identity is name, property type and owner type only. Kind, options, metadata and
            // index are ignored, so two properties differing only in kind compare equal.
            return Name.Equals( other.Name ) && 
                PropertyType.Equals( other.PropertyType ) &&
                    OwnerType.Equals( other.OwnerType );
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // This computes ((13*7 + name)*7 + propertyType)*7 + owner, from the same three fields
            // Equals uses, so equal instances hash equally. Large values wrap around unless the
            // build enables checked arithmetic.
            int hash = 13;
            hash = ( hash * 7 ) + Name.GetHashCode();
            hash = ( hash * 7 ) + PropertyType.GetHashCode();
            hash = ( hash * 7 ) + OwnerType.GetHashCode();
            return hash;
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==( MetaProperty left, MetaProperty right )
        {
            // Goes through static object.Equals, so null on either side does not throw, and null
            // == null is true.
            return Equals( left, right );
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=( MetaProperty left, MetaProperty right )
        {
            return !Equals( left, right );
        }        

        #endregion
    }
}
