using System;

namespace WpfRcp.PropertyModel
{
    /// <summary>
    /// Change notice of a <see cref="MetaProperty"/>, passed to PropertyChanged handlers and to the
    /// metadata's <see cref="PropertyChangedCallback"/>.
    /// </summary>
    [Serializable]
    public class PropertyChangedEventArgs : System.ComponentModel.PropertyChangedEventArgs
    {
        public PropertyChangedEventArgs(string propertyName)
            : base(propertyName)
        {
        }

        public PropertyChangedEventArgs(MetaProperty property, object oldValue, object newValue)
            : base(property.Name)
        {
            Property = property;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public MetaProperty Property { get; private set; }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }
    }
}
