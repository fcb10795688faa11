using System.Windows;
using Microsoft.Practices.Composite.Presentation.Regions;
using WpfRcp.Core.Services;

namespace WpfRcp.Core.Views.Presenters
{
    /// <summary>
    /// Provides an abstract base class for writing presenters for views that implement
    /// <see cref="Window"/>.
    /// </summary>
    /// <typeparam name="TView">Associated view type</typeparam>
    public class WindowPresentationModelBase<TView> : PresenterBase<TView> where TView : class, IView
    {
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected override void Initialize()
        {
            // The Closing result is written into args.Cancel. An override of OnClosing that
            // returns true keeps the window open.
            View.Closed += (sender, args) => OnClosed();
            View.Closing += (sender, args) => args.Cancel = OnClosing();

            // Loaded is hooked only when the view is a WPF Window. TView is generic, so the cast
            // goes through object.
            if (View is Window)
            {
                ((Window)(object)View).Loaded += (sender, args) => Loaded();
            }
        }

        /// <summary>
        /// Called, when window was closed.
        /// </summary>
        protected virtual void OnClosed()
        { }

        /// <summary>
        /// Called when window is about to close.
        /// </summary>
        /// <returns><see langword="true"/> if close should be canceled, otherwise <see langword="false"/></returns>
        protected virtual bool OnClosing()
        {
            return false;
        }

        /// <summary>
        /// Called, when window is fully loaded.
        /// </summary>
        protected virtual void Loaded()
        { }
    }
}
