/*
 * Links the log view to a presentation model that has no state of its own; the constructor only
 * sets the view and points it back at this model.
 */
using WpfRcp.Core.Views;
using WpfRcp.Core.Views.Presenters;

namespace WpfRcp.Views.Presenters
{
    public class LogViewPresentationModel : PresenterBase<ILogView>
    {
        #region --- Constructor ---
        public LogViewPresentationModel(ILogView view)
        {
            View = view;
            View.PresentationModel = this;
        }
        #endregion
    }
}
