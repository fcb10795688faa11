/*
 * Presenter of the splash screen: it keeps the settings it is given and exposes them through
 * RcpSettings for the view to show.
 */
using WpfRcp.Core.Services;
using WpfRcp.Core.Views.Presenters;

namespace WpfRcp.Views.Presenters
{
    /// <summary>
    /// The splash screen shows the application's name and splash image.
    /// </summary>
    public class SplashViewPresentationModel : PresenterBase<ISplashView>
    {
        private readonly IRcpSettings m_RcpSettings;

        public SplashViewPresentationModel(ISplashView view, IRcpSettings rcpSettings)
        {
            m_RcpSettings = rcpSettings;
            View = view;
            // Hands the view this presenter, so the view reaches RcpSettings through its
            // presentation model.
            View.PresentationModel = this;
        }

        public IRcpSettings RcpSettings
        {
            get { return m_RcpSettings; }
        }
    }
}
