using System;
using System.ComponentModel;
using WpfRcp.Core.Services;

namespace WpfRcp.Core.Views.Presenters
{
    /// <summary>
    /// Provides an abstract base class for writing presenters for views that implement
    /// <see cref="IWindow"/>.
    /// </summary>
    /// <typeparam name="TView">Associated view type</typeparam>
    public abstract class WindowPresenterBase<TView> : PresenterBase<TView> where TView: class, IView
    {
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected override void Initialize()
        {
            // Handlers are attached once here. Overrides receive the CancelEventArgs and can set
            // Cancel to keep the view open.
            View.Closed += OnClosedHandler;
            View.Closing += OnClosingHandler;
        }

        /// <summary>
        /// Called, when view was closed.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        protected virtual void OnClosedHandler(object sender, EventArgs e)
        { }

        /// <summary>
        /// Called, when view is about to close.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        protected virtual void OnClosingHandler(object sender, CancelEventArgs e)
        { }
    }
}
