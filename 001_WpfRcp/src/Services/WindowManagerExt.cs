using System.Windows;
using Caliburn.PresentationFramework.ApplicationModel;
using WpfRcp.Core.Services;
using WpfRcp.Helpers.Caliburn;

namespace WpfRcp.Services
{
    /// <summary>
    /// The application's window manager, which also finds the window of a view.
    /// </summary>
    public class WindowManagerExt : RcpWindowManager, IWindowManagerExt
    {
        public WindowManagerExt(IViewStrategy viewStrategy, IBinder binder)
            : base(viewStrategy, binder)
        {
        }

        /// <summary>
        /// The view itself when it is a window, the window that shows it, or else a new window
        /// holding it.
        /// </summary>
        public object GetWindow(object view)
        {
            var window = view as Window ?? (view is DependencyObject ? Window.GetWindow((DependencyObject)view) : null);
            return window ?? EnsureWindow(null, view, false);
        }

        public object GetOwnerWindow(object view)
        {
            return ((Window)GetWindow(view)).Owner;
        }
    }
}
