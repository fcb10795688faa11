using System;
using WpfRcp.Core.Common;

namespace WpfRcp.Core.Views
{
    /// <summary>
    /// Object representation of layout and size of all view in application.
    /// It can be loaded and saved from and to file.
    /// </summary>
    [Serializable]
    public sealed class ViewSettings : BindableBase
    {
        /// <summary>
        /// Determines if the ViewsSettings object has been loaded from a file.
        /// </summary>
        [NonSerialized]
        private bool m_IsNew;

        /// <summary>
        /// These fields are serialized. m_IsNew is not, so it starts false after deserialization,
        /// because the constructor is not run then.
        /// </summary>
        private bool m_IsMaximized;
        private double m_Width;
        private double m_Height;
        private double m_Top;
        private double m_Left;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewSettings"/> class.
        /// </summary>
        public ViewSettings()
        {
            // Only instances built through this constructor report IsNew as true. Loaded copies
            // report false.
            IsNew = true;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is new.
        /// </summary>
        /// <value><see langword="true"/> if this instance is new; otherwise, <see langword="false"/>.</value>
        public bool IsNew
        {
            get { return m_IsNew; }
            internal set { m_IsNew = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether view should be maximized.
        /// </summary>
        public bool IsMaximized
        {
            get { return m_IsMaximized; }
            set 
            { 
                // Each setter raises its change even when the value is unchanged, because nothing
                // compares the old value first.
                m_IsMaximized = value;
                OnPropertyChanged("IsMaximized");
            }
        }

        public double Width
        {
            get { return m_Width; }
            set { 
                m_Width = value;
                OnPropertyChanged("Width");
            }
        }

        public double Height
        {
            get { return m_Height; }
            set { 
                m_Height = value;
                OnPropertyChanged("Height");
            }
        }

        public double Top
        {
            get { return m_Top; }
            set { 
                m_Top = value;
                OnPropertyChanged("Top");
            }
        }

        public double Left
        {
            get { return m_Left; }
            set { 
                m_Left = value;
                OnPropertyChanged("Left");
            }
        }
    }
}
