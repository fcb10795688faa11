/*
 * Base for operations that subclasses run through Execute. Subclasses also set Command, Result,
 * Text and Description. Only Text and Description raise PropertyChanged when set, so bound views
 * refresh those two but not Command or Result.
 */
using System.ComponentModel;

namespace WpfRcp.Core.Operations
{
    public abstract class Operation : INotifyPropertyChanged, IOperation
    {
        private string m_Text;
        private string m_Description;

        public abstract void Execute();

        public string Command { get; protected set; }
        public object Result { get; protected set; }
        /// <summary>
        /// Both flags are false unless a subclass overrides them to allow cancelling or running in
        /// the background.
        /// </summary>
        public virtual bool IsCancelable { get { return false; } }
        public virtual bool IsBackgroundable { get { return false; } }
        public string Text
        {
            get { return m_Text; }
            protected set
            {
                m_Text = value;
                OnPropertyChanged("Text");
            }
        }
        public string Description
        {
            get { return m_Description; }
            protected set
            {
                m_Description = value;
                OnPropertyChanged("Description");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Virtual so subclasses can raise notifications for their own properties or react to any
        /// change.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
