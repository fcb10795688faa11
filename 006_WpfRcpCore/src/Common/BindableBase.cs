/*
 * Lets bindable objects raise PropertyChanged with the property named either by a string or by a
 * lambda over T, which GetPropertyName turns into that name.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace WpfRcp.Core.Common
{
    [Serializable]
    public class BindableBase : INotifyPropertyChanged
    {
        /// <summary>
        /// The attribute marks the event's backing field, so subscribers are not carried along when
        /// the object is serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        protected void OnPropertyChanged<T>(Expression<Func<T, object>> property)
        {
            OnPropertyChanged(typeof (T).GetPropertyName(property));
        }
    }
}
