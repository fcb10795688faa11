using System.Windows;
using WpfRcp.Controls;
using WpfRcp.Views.Presenters;

namespace WpfRcp.Views.Windows
{
    /// <summary>
    /// The options window, with a tab per view of the options region.
    /// </summary>
    public partial class ApplicationOptionsWindow : ChromeWindow, IApplicationOptionsView
    {
        public ApplicationOptionsWindow()
        {
            InitializeComponent();
            this.HideOnClose();
        }

        public object ViewOwner
        {
            set { Owner = value as Window; }
        }

        public ApplicationOptionsViewPresentationModel PresentationModel
        {
            get { return (ApplicationOptionsViewPresentationModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
