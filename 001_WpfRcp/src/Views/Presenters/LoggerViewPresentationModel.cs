/*
 * Drives the logger view. It passes the LogManager's read-only entry collection through to the
 * view for binding and offers a command that clears the log through that same manager, along with
 * the framework settings and a display name read from resources.
 */
using System.Collections.ObjectModel;
using Microsoft.Practices.Composite.Presentation.Commands;
using WpfRcp.Core.Services;
using WpfRcp.Core.Views;
using WpfRcp.Core.Views.Presenters;
using WpfRcp.Properties;
using WpfRcp.Services;

namespace WpfRcp.Views.Presenters
{
    public class LoggerViewPresentationModel : PresenterBase<ILoggerView>
    {
        #region --- Fields ---
        private readonly IRcpSettings m_RcpSettings;
        private readonly LogManager m_LogManager;
        #endregion

        #region --- Properties ---
        public DelegateCommand<object> ClearLogCommand { get; private set; }

        public LoggerViewPresentationModel(ILoggerView view, IRcpSettings rcpSettings, LogManager logManager)
        {
            m_RcpSettings = rcpSettings;
            m_LogManager = logManager;

            ClearLogCommand = new DelegateCommand<object>(ExecuteClearLogCommand);

            View = view;
            View.PresentationModel = this;
        }

        public IRcpSettings RcpSettings
        {
            get { return m_RcpSettings; }
        }

        /// <summary>
        /// This passes the manager's read-only collection straight through; entries cannot be
        /// changed through it, so the view changes the log only through ClearLogCommand.
        /// </summary>
        public ReadOnlyObservableCollection<ILogEntry> ReadOnlyLogEntries
        {
            get { return m_LogManager.ReadOnlyLogEntries; }
        }

        private void ExecuteClearLogCommand(object args)
        {
            m_LogManager.Clear();
        }

        public string DisplayName
        {
            // The name is read from resources on each get and raises no change notification.
            get { return Resources.Log; }
        }

        #endregion
    }
}
