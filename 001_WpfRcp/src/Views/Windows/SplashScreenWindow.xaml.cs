/*
 * Hosts the splash view. It maps IView's maximized flag onto WindowState, sets the owner only from
 * a Window, and takes its model as a write-only DataContext.
 */
using System.Windows;
using WpfRcp.Core.Views;
using WpfRcp.Views.Presenters;

namespace WpfRcp.Views.Windows
{
    /// <summary>
    /// The splash screen shown while the shell starts.
    /// </summary>
    public partial class SplashScreenWindow : Window, ISplashView
    {
        public SplashScreenWindow()
        {
            InitializeComponent();
        }

        bool IView.IsMaximized
        {
            get { return WindowState == WindowState.Maximized; }
            // Only Maximized reads as true. Setting false restores Normal, which also takes a
            // minimized window out of that state.
            set { WindowState = value ? WindowState.Maximized : WindowState.Normal; }
        }

        public object ViewOwner
        {
            set { Owner = value as Window; }
        }

        public SplashViewPresentationModel PresentationModel
        {
            set { DataContext = value; }
        }
    }
}
