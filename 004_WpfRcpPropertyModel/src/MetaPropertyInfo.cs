using System;
using WpfRcp.PropertyModel.Validation;

namespace WpfRcp.PropertyModel
{
    /// <summary>
    /// Contains catalog information about a MetaProperty.
    /// </summary>
    public class MetaPropertyInfo : ValidatableBase
    {
        #region Fields

        /// <summary>
        /// These backing fields, not the properties, are what Equals and GetHashCode compare.
        /// </summary>
        private string m_Name;
        private string m_DisplayName;
        private Type m_PropertyType;
        private Type m_OwnerType;
        private MetaPropertyKind m_PropertyKind;
        private bool m_ThrowsOnValidationError;
        private bool m_Matchable;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="MetaPropertyInfo"/> class.
        /// </summary>
        public MetaPropertyInfo()
        {
        }

        #region Properties

        /// <summary>
        /// Name of the property.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            // Notifies on every assignment, including when the value is unchanged.
            set
            {
                m_Name = value;
                OnPropertyChanged<MetaPropertyInfo>( t=>t.Name );
            }
        }

        /// <summary>
        /// Display name of the property.
        /// </summary>
        public string DisplayName
        {
            get { return m_DisplayName; }
            set
            {
                m_DisplayName = value;
                OnPropertyChanged<MetaPropertyInfo>( t => t.DisplayName );
            }
        }

        /// <summary>
        /// Property type of the property.
        /// </summary>
        public Type PropertyType
        {
            get { return m_PropertyType; }
            set
            {
                m_PropertyType = value;
                OnPropertyChanged<MetaPropertyInfo>( t => t.PropertyType );
            }
        }

        /// <summary>
        /// Owner type of the property.
        /// </summary>
        public Type OwnerType
        {
            get { return m_OwnerType; }
            set
            {
                m_OwnerType = value;
                OnPropertyChanged<MetaPropertyInfo>( t => t.OwnerType );
            }
        }

        /// <summary>
        /// Kind of property.
        /// </summary>
        public MetaPropertyKind PropertyKind
        {
            get { return m_PropertyKind; }
            set
            {
                m_PropertyKind = value;
                OnPropertyChanged<MetaPropertyInfo>( t => t.PropertyKind );
            }
        }

        /// <summary>
        /// Indicates the property would prefer an exception instead of validation.
        /// </summary>
        public bool ThrowsOnValidationError
        {
            get { return m_ThrowsOnValidationError; }
            set
            {
                m_ThrowsOnValidationError = value;
                OnPropertyChanged<MetaPropertyInfo>( t => t.ThrowsOnValidationError );
            }
        }

        /// <summary>
        /// Wether this property can match against a group of Facet Metadata.
        /// </summary>
        public bool Matchable
        {
            get { return m_Matchable; }
            set
            {
                m_Matchable = value;
                OnPropertyChanged<MetaPropertyInfo>( t => t.Matchable );
            }
        }

        //Indicates if the type is in a valid state.
        public override bool IsValid
        {
            get 
            {
                // Only a non-empty name and both types are required. Display name, kind and both
                // flags may be left at their defaults.
                return !string.IsNullOrEmpty( Name ) && 
                    PropertyType != null && 
                    OwnerType != null;
            }
        }

        #endregion

        #region Equality
        /// <summary>
        /// Determines whether the specified <see cref="MetaPropertyInfo"/> is equal to the current one.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="other">The object to compare with the current object. </param>
        public bool Equals( MetaPropertyInfo other )
        {
            if( ReferenceEquals( null, other ) )
            {
                return false;
            }

            if( ReferenceEquals( this, other ) )
            {
                return true;
            }

            // Compares name, property type, owner type and kind. Display name and the two flags
            // are ignored. Because these fields are settable, changing one after the object is
            // used as a dictionary key or set member changes its hash code.
            return Equals( other.m_Name, m_Name ) && 
                    Equals( other.m_PropertyType, m_PropertyType ) && 
                        Equals( other.m_OwnerType, m_OwnerType ) && 
                            Equals( other.m_PropertyKind, m_PropertyKind );
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param>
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

            // Exact type match, so an instance of a derived class never equals a MetaPropertyInfo
            // through this override.
            if( obj.GetType() != typeof ( MetaPropertyInfo ) )
            {
                return false;
            }
            return Equals( (MetaPropertyInfo) obj );
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Multiplying by 397 may overflow, and unchecked makes it wrap around instead of
            // throwing. Null fields contribute 0.
            unchecked
            {
                int result = m_Name != null ? m_Name.GetHashCode() : 0;
                result = ( result * 397 ) ^ ( m_PropertyType != null ? m_PropertyType.GetHashCode() : 0 );
                result = ( result * 397 ) ^ ( m_OwnerType != null ? m_OwnerType.GetHashCode() : 0 );
                result = ( result * 397 ) ^ m_PropertyKind.GetHashCode();
                return result;
            }
        }

        /// <summary>
        /// Static object.Equals makes both operators null-safe on either side.
        /// </summary>
        public static bool operator ==( MetaPropertyInfo left, MetaPropertyInfo right )
        {
            return Equals( left, right );
        }

        public static bool operator !=( MetaPropertyInfo left, MetaPropertyInfo right )
        {
            return !Equals( left, right );
        }
        #endregion
    }
}
