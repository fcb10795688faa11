/*
 * Makes windows created through Caliburn's window manager owned by the application's main window.
 */
using System.Windows;
using Caliburn.PresentationFramework.ApplicationModel;

namespace WpfRcp.Helpers.Caliburn
{
    public class RcpWindowManager : DefaultWindowManager
    {
        public RcpWindowManager(IViewStrategy viewStrategy, IBinder binder) : base(viewStrategy, binder)
        {
        }

        protected override Window EnsureWindow(object model, object view, bool isDialog)
        {
            // Ownership is set only when an application and main window exist, the window is not
            // the main window itself, and it has no owner yet, so a main window never owns itself
            // and an owner set earlier is kept.
            Window window = base.EnsureWindow(model, view, isDialog);

            // ReSharper disable PossibleUnintendedReferenceComparison        
            if(Application.Current != null && Application.Current.MainWindow != null && 
               Application.Current.MainWindow != window && window.Owner == null)
                window.Owner = Application.Current.MainWindow;
            // ReSharper restore PossibleUnintendedReferenceComparison
            
            return window;            
        }
    }
}
