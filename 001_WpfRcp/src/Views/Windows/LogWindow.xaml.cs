using System.Windows;
using WpfRcp.Controls;
using WpfRcp.Views.Presenters;

namespace WpfRcp.Views.Windows
{
    /// <summary>
    /// The log window, with a tab per view of the log region.
    /// </summary>
    public partial class LogWindow : ChromeWindow, ILogView
    {
        public LogWindow()
        {
            InitializeComponent();
            this.HideOnClose();
        }

        public object ViewOwner
        {
            set { Owner = value as Window; }
        }

        public LogViewPresentationModel PresentationModel
        {
            get { return (LogViewPresentationModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
