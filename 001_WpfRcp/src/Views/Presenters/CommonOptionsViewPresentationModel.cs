/*
 * Supplies the common options page with the language service, the theme service and both settings
 * objects for binding, along with a Header text read from resources. The Header is read again
 * whenever the language changes. Unlike the other presenters here, it takes no view and sets no
 * owner, so it works only as a data source for whatever page binds to it.
 */
using System.Windows.Threading;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using WpfRcp.Core;
using WpfRcp.Core.Globals;
using WpfRcp.Core.Services;
using WpfRcp.Core.Views;
using WpfRcp.Core.Views.Presenters;
using WpfRcp.Properties;
using System.Globalization;

namespace WpfRcp.Views.Presenters
{
    public class CommonOptionsViewPresentationModel : PresenterBase<ICommonOptionsView>
    {
        #region --- Fields ---
        private readonly ILanguageService m_LanguageService;
        private readonly IThemeService m_ThemeService;
        private readonly IRcpSettings m_RcpSettings;
        private readonly IApplicationSettings m_Settings;
        private object m_Header;
        #endregion

        #region --- Constructor ---
        public CommonOptionsViewPresentationModel(IEventAggregator eventAggregator, ILanguageService languageService, IThemeService themeService,
            IRcpSettings rcpSettings, IApplicationSettings settings)
        {
            // ThreadOption.UIThread delivers the handler on the UI thread, so Header's
            // PropertyChanged is raised there. Passing true keeps a strong reference, so the
            // subscription stays alive for as long as the event does, even when nothing else holds
            // this model.
            eventAggregator.GetEvent<LanguageChangedEvent>().Subscribe(OnLanguageChangedHandler, ThreadOption.UIThread, true);

            m_LanguageService = languageService;
            m_ThemeService = themeService;
            m_RcpSettings = rcpSettings;
            m_Settings = settings;

            // The Header starts out as the resource text for the culture that is current at
            // construction.
            Header = Resources.View;
        }
        #endregion

        private void OnLanguageChangedHandler(System.Globalization.CultureInfo cultureInfo)
        {
            Header = Resources.View;
        }

        #region --- Properties ---
        public IApplicationSettings Settings
        {
            get { return m_Settings; }
        }

        public IRcpSettings RcpSettings
        {
            get { return m_RcpSettings; }
        }

        public IThemeService ThemeService
        {
            get { return m_ThemeService; }
        }

        public ILanguageService LanguageService
        {
            get { return m_LanguageService; }
        }

        /// <summary>
        /// Header is typed as object and its setter raises PropertyChanged on every set, even when
        /// the text has not changed.
        /// </summary>
        public object Header
        {
            get { return m_Header; }
            set
            {
                m_Header = value;
                OnPropertyChanged("Header");
            }
        }
        #endregion
    }
}
