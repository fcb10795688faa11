/*
 * Hosts the about view. Its model sits in DataContext, and ViewOwner accepts any object but keeps
 * the owner only when it is a Window, clearing it otherwise.
 */
using System.Windows;
using WpfRcp.Controls;
using WpfRcp.Views.Presenters;

namespace WpfRcp.Views.Windows
{
    /// <summary>
    /// The about box.
    /// </summary>
    public partial class AboutWindow : ChromeWindow, IAboutView
    {
        public AboutWindow()
        {
            InitializeComponent();
            this.HideOnClose();
        }

        public object ViewOwner
        {
            set { Owner = value as Window; }
        }

        public AboutViewPresentationModel PresentationModel
        {
            // Throws InvalidCastException if DataContext holds anything other than this model.
            get { return (AboutViewPresentationModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
