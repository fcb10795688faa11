/*
 * Status window implementing IStatusView: the presentation model is stored as DataContext, and
 * clicking cancel stops the monitor bound to the clicked element.
 */
using System.Windows;
using WpfRcp.Controls;
using WpfRcp.Core.Views;
using WpfRcp.Core.Views.Presenters;
using WpfRcp.Services.Status;

namespace WpfRcp.Views.Windows
{
    public partial class StatusWindow : ChromeWindow, IStatusView
    {
        public StatusWindow()
        {
            InitializeComponent();
            this.HideOnClose();
        }

        public object ViewOwner
        {
            // A non-Window value becomes null, clearing the owner.
            set { Owner = value as Window; }
        }

        public StatusViewPresentationModel PresentationModel
        {
            get { return (StatusViewPresentationModel)DataContext; }
            set { DataContext = value; }
        }

        void CancelClick(object sender, RoutedEventArgs e)
        {
            // Any other DataContext type throws on this cast.
            var monitor = (SimpleRcpStatusMonitor)((FrameworkElement)sender).DataContext;

            monitor.Cancel();
        }
    }
}
