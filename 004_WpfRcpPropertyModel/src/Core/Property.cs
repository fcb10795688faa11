using System;

namespace WpfRcp.PropertyModel.Core
{
    /// <summary>
    /// Holds the value of one <see cref="MetaProperty"/> in one container.
    /// </summary>
    [Serializable]
    public class Property : IProperty, ISynchronizable, IDisposable
    {
        public Property(MetaProperty property)
        {
            if (property == null)
                throw new ArgumentNullException("property");
            MetaProperty = property;
            IsValid = true;
        }

        public MetaProperty MetaProperty { get; private set; }

        public virtual object Value { get; set; }

        /// <summary>
        /// Whether the last validation of this value passed.
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// Set while an association sync for this property runs, to stop it from echoing back.
        /// </summary>
        public bool IsSynchronizing { get; set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
