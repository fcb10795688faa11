using Caliburn.PresentationFramework.ApplicationModel;

namespace WpfRcp.Core.Services
{
    /// <summary>
    /// Extends the Caliburn window manager with lookups of the window that hosts a view and of its
    /// owner window.
    /// </summary>
    public interface IWindowManagerExt : IWindowManager
    {
        /// <summary>
        /// Gets the window, if not created, create it. The view is the content of it.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <returns></returns>
        object GetWindow(object view);

        /// <summary>
        /// Gets the owner window (i.e. <see cref="Window.Owner"/>)
        /// </summary>
        /// <param name="view">The view.</param>
        /// <returns></returns>
        /// <remarks>Retrieved window knows nothing about the associated (wrapped) view.</remarks>
        object GetOwnerWindow(object view);
    }
}
