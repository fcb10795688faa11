using System.Windows;
using WpfRcp.Controls;
using WpfRcp.Core.Views;
using WpfRcp.Core.Views.Presenters;

namespace WpfRcp.Views.Windows
{
    /// <summary>
    /// Shows the progress of one task in a window of its own.
    /// </summary>
    public partial class ProgressWindow : ChromeWindow, IWindowedProgressView
    {
        public ProgressWindow()
        {
            InitializeComponent();
        }

        public object OwnerView
        {
            get { return Owner; }
            set { Owner = value as Window; }
        }

        public ProgressViewPresentationModel PresentationModel
        {
            get { return (ProgressViewPresentationModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
