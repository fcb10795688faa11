using System.Windows;
using System.Windows.Media;
using WpfRcp.Controls;
using WpfRcp.Views.Presenters;

namespace WpfRcp.Views.Windows
{
    /// <summary>
    /// The message box, shown again for each message of its presenter.
    /// </summary>
    public partial class MessageBoxWindow : ChromeWindow, IMessageBoxView
    {
        public MessageBoxWindow()
        {
            InitializeComponent();
            this.HideOnClose();
        }

        public object ViewOwner
        {
            set { Owner = value as Window; }
        }

        public MessageBoxViewPresentationModel PresentationModel
        {
            get { return (MessageBoxViewPresentationModel)DataContext; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Shows the image resource of the key.
        /// </summary>
        public void SetImage(string key)
        {
            m_Image.Source = (ImageSource)FindResource(key);
        }
    }
}
