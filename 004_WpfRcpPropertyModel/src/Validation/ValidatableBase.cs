using System;
using System.ComponentModel;
using System.Linq.Expressions;
using WpfRcp.PropertyModel.Internal.Common;

namespace WpfRcp.PropertyModel.Validation
{
    /// <summary>
    /// A base class for objects that can be validated.
    /// </summary>
    public abstract class ValidatableBase : IValidatable, INotifyPropertyChanged
    {
        /// <summary>
        /// Indicates whether the object is in a valid state.
        /// </summary>
        public abstract bool IsValid { get; }

        /// <summary>
        /// Keeps subscribers out of the serialized state of derived serializable objects.
        /// </summary>
        [field:NonSerialized]
        public event EventHandler<EventArgs> ObjectStateChanged;

        /// <summary>
        /// Raised after every property change notification sent through OnPropertyChanged.
        /// </summary>
        protected virtual void OnObjectStateChanged()
        {
            if( ObjectStateChanged != null )
            {
                ObjectStateChanged( this, EventArgs.Empty );
            }
        }

        /// <summary>
        /// Standard INotifyPropertyChanged implementation. Invokes internal OnObjectStateChanged().
        /// </summary>
        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged( string property )
        {
            if( PropertyChanged != null )
            {
                PropertyChanged( this, new PropertyChangedEventArgs( property ) );
            }

            // Runs even when PropertyChanged has no subscribers, so state listeners see every
            // change.
            OnObjectStateChanged();
        }

        /// <summary>
        /// Property changed helper that resolves property names.
        /// </summary>
        protected void OnPropertyChanged<T>( Expression<Func<T, object>> property )
        {
            // The name is resolved against T as given, not the runtime type of this object.
            OnPropertyChanged( typeof(T).GetPropertyName( property ) );
        }
    }
}
