/*
 * Backs the threading options page. Settings exposes the application settings to the view. Header
 * is read from the localized resources once at construction and again on every language change,
 * and each time it raises PropertyChanged so a bound header updates.
 */
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using WpfRcp.Core.Globals;
using WpfRcp.Core.Services;
using WpfRcp.Core.Views.Presenters;
using WpfRcp.Properties;

namespace WpfRcp.Views.Presenters
{
    /// <summary>
    /// Options page for the job executor settings, which take effect on the next start.
    /// </summary>
    public class ThreadingOptionsViewPresentationModel : PresenterBase<IThreadingOptionsView>
    {
        private readonly IApplicationSettings m_Settings;
        private object m_Header;

        public ThreadingOptionsViewPresentationModel(IEventAggregator eventAggregator, IApplicationSettings settings)
        {
            // The subscription runs on the UI thread and keeps a strong reference to this handler,
            // so the header stays translated for the model's whole life.
            eventAggregator.GetEvent<LanguageChangedEvent>().Subscribe(c => Header = Resources.Threading, ThreadOption.UIThread, true);
            m_Settings = settings;
            Header = Resources.Threading;
        }

        public IApplicationSettings Settings
        {
            get { return m_Settings; }
        }

        public object Header
        {
            get { return m_Header; }
            set
            {
                m_Header = value;
                OnPropertyChanged("Header");
            }
        }
    }
}
