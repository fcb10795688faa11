using System;
using System.Collections.Generic;
using WpfRcp.PropertyModel.Properties;

namespace WpfRcp.PropertyModel
{
    /// <summary>
    /// Property model type.
    /// </summary>
    public sealed partial class PropertyContainerType
    {
        /// <summary>
        /// Fixed at construction. Equality, hashing and the name all derive from it.
        /// </summary>
        private readonly Type m_SystemType;

        /// <summary>
        /// Cache of model types.
        /// </summary>
        /// <remarks>
        /// The cache has to be declared before PropertyContainerType.Void in order for it to be properly initialized.
        /// </remarks>
        private static readonly IDictionary<string, PropertyContainerType> Cache = new Dictionary<string, PropertyContainerType>();

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyContainerType"/> class.
        /// </summary>
        /// <param name="type">Type of the.</param>
        private PropertyContainerType( Type type )
        {
            // Reached only through Create, which already rejects types that are not containers.
            if( type == null )
            {
                throw new ArgumentNullException( "type" );
            }

            m_SystemType = type;
        }

        /// <summary>
        /// Gets the type of the system.
        /// </summary>
        /// <value>The type of the system.</value>
        public Type SystemType
        {
            get { return m_SystemType; }
        }

        /// <summary>
        /// Gets the name of the type.
        /// </summary>
        /// <value>The name of the type.</value>
        public string Name
        {
            get { return SystemType.Name; }
        }

        /// <summary>
        /// Checks a type name for validity of forming a valid model type.
        /// </summary>
        /// <param name="typeName">A well formed .NET type name.</param>
        /// <returns> True if the type name resulted in a valid model type; false -- otherwise. </returns>
        public static bool IsTypeNameValid( string typeName )
        {
            // Any failure returns false, including a null or empty name, an unknown type, a load
            // error, or a type that is not a container.
            try
            {
                ParseTypeName( typeName );
                return true;
            }
            catch( Exception )
            {
                return false;
            }
        }

        /// <summary>
        /// Creates a new instance of PropertyContainerType from the provided assembly-qualified type name.
        /// </summary>
        /// <param name="typeName">Assembly-qualified type name of the type.</param>
        /// <returns>PropertyContainerType instance for the specified type.</returns>
        public static PropertyContainerType FromString( string typeName )
        {
            // ParseTypeName already checks the container interface. Create checks it again and
            // returns the cached instance for the type.
            Type type = ParseTypeName( typeName );
            return Create( type );
        }

        /// <summary>
        /// Creates a new instance of PropertyContainerType from the provided System.Type 
        /// </summary>
        /// <param name="type">Type to create type from.</param>
        /// <returns>PropertyContainerType instance for the specified type.</returns>
        public static PropertyContainerType FromType( Type type )
        {
            // Without this check, Create would dereference null while formatting its error
            // message.
            if( type == null )
            {
                throw new ArgumentNullException( "type" );
            }
            return Create( type );
        }

        /// <summary>
        /// Determine if this type is inherited from the provided type.
        /// </summary>
        /// <param name="type">type to compare against.</param>
        /// <returns>True if the recipe type is inherited from the specified type.</returns>
        public bool IsSubtypeOf( PropertyContainerType type )
        {
            // IsAssignableFrom is also true for the same type and for implemented interfaces, so
            // every type is a subtype of itself. The type argument must not be null.
            if( type.SystemType.IsAssignableFrom( SystemType ) )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determine if this type is inherited from the provided type collection.
        /// </summary>
        /// <param name="types">types to compare against.</param>
        /// <returns>True if the recipe type is inherited from the specified type collection.</returns>
        public bool IsSubtypeOf( IEnumerable<PropertyContainerType> types )
        {
            // Requires a subtype of every entry. An empty sequence returns true.
            foreach( var type in types )
            {
                if( !IsSubtypeOf( type ) )
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gets the interfaces.
        /// </summary>
        /// <value>The interfaces.</value>
        public IEnumerable<PropertyContainerType> Interfaces
        {
            get
            {
                // Order follows Type.GetInterfaces, which has no defined order. Each item goes
                // through the cache, so repeated enumeration yields the same instances.
                foreach( Type i in SystemType.GetInterfaces() )
                {
                    if( i.IsAssignableFrom( SystemType ) && typeof( IPropertyContainer ).IsAssignableFrom( i ) 
                        && i != typeof( IPropertyContainer ) )
                    {
                        yield return PropertyContainerType.FromType( i );
                    }
                }
            }
        }

        /// <summary>
        /// Creates the specified type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>PropertyContainerType object.</returns>
        private static PropertyContainerType Create( Type type )
        {
            // Only container types ever enter the cache.
            if( !typeof (IPropertyContainer).IsAssignableFrom( type ) )
            {
                throw new PropertyContainerException( string.Format( Resources.ExceptionInvalidModelType, GetNameForType( type ) ) );
            }

            PropertyContainerType result;

            // The lookup and insert happen under one lock, so concurrent callers for the same type
            // share a single instance.
            lock( Cache )
            {
                // Keyed by assembly-qualified name, so same-named types from different assemblies
                // or versions get separate entries.
                string name = GetNameForType( type );
                if( Cache.ContainsKey( name ) ) return Cache[ name ];
                
                result = new PropertyContainerType( type );
                Cache.Add( name, result );
            }

            return result;
        }

        /// <summary>
        /// Parses the name of the model type and returns the .NET type for it.
        /// </summary>
        /// <param name="typeName">Name of the type.</param>
        /// <returns>The model type.</returns>
        private static Type ParseTypeName( string typeName )
        {
            // A null and an empty name are both reported as ArgumentNullException.
            if( string.IsNullOrEmpty( typeName ) )
            {
                throw new ArgumentNullException( "typeName" );
            }

            Type type;

            // Type.GetType returns null when the type is simply not found, but can still throw on
            // a malformed name or a load failure. Both cases end in PropertyContainerException. A
            // name without an assembly part is searched only in this assembly and mscorlib.
            try
            {
                type = Type.GetType( typeName );
            }
            catch( Exception ex )
            {
                throw new PropertyContainerException( string.Format( Resources.ExceptionTypeNotFound, typeName ), ex );
            }

            if( type == null )
            {
                throw new PropertyContainerException( string.Format( Resources.ExceptionTypeNotFound, typeName ) );
            }

            if( !typeof( IPropertyContainer ).IsAssignableFrom( type ) )
            {
                throw new PropertyContainerException( string.Format( Resources.ExceptionInvalidModelType, GetNameForType( type ) ) );
            }

            return type;
        }

        /// <summary>
        /// Gets the full name from the .NET type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>Full model name.</returns>
        private static string GetNameForType( Type type )
        {
            return type.AssemblyQualifiedName;
        }

        /// <summary>
        /// Indicates two model types represent the same system type.
        /// </summary>
        /// <param name="other">Another model type.</param>
        /// <returns>True if two model types are the same.</returns>
        public bool Equals( PropertyContainerType other )
        {
            if( ReferenceEquals( null, other ) )
            {
                return false;
            }
            if( ReferenceEquals( this, other ) )
            {
                return true;
            }
            // Equal when both wrap the same system type. Because of the cache, equal instances are
            // normally the same reference.
            return Equals( other.SystemType, SystemType );
        }

        /// <summary>
        /// Indicates two model types represent the same system type.
        /// </summary>
        /// <param name="obj">Another model type.</param>
        /// <returns>True if two model types are the same.</returns>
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
            // Exact type check. The class is sealed, so no subclass can reach this point.
            if( obj.GetType() != typeof( PropertyContainerType ) )
            {
                return false;
            }
            return Equals( (PropertyContainerType) obj );
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>Hash code for the PropertyContainerType object.</returns>
        public override int GetHashCode()
        {
            // Hashes the same system type Equals compares, so equal instances hash equally.
            return SystemType.GetHashCode();
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==( PropertyContainerType left, PropertyContainerType right )
        {
            // Static object.Equals makes both operators null-safe on either side.
            return Equals( left, right );
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="left">The left.</param>
        /// <param name="right">The right.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=( PropertyContainerType left, PropertyContainerType right )
        {
            return !Equals( left, right );
        }

        /// <summary>
        /// Computes the string representation of the recipe type.
        /// </summary>
        /// <returns>Recipe type name.</returns>
        public override string ToString()
        {
            // The assembly-qualified name returned here is accepted back by FromString.
            return GetNameForType( SystemType );
        }

        /// <summary>
        /// Void type descriptor.
        /// </summary>
        public static readonly PropertyContainerType Void = PropertyContainerType.FromType( typeof( IVoid ) );
    }
}
