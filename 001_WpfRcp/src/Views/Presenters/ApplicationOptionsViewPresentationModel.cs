/*
 * Drives the application options window. It exposes the framework settings for binding, closes the
 * view on command, and restores the application settings to their defaults only after a Yes/No
 * question asked through a message box taken from the service locator.
 */
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Presentation.Commands;
using CommonServiceLocator;
using Unity;
using WpfRcp.Core.Threading;
using WpfRcp.Core.Views;
using WpfRcp.Core.Views.Presenters;
using WpfRcp.Services;
using WpfRcp.Core.Services;

namespace WpfRcp.Views.Presenters
{
    public class ApplicationOptionsViewPresentationModel : PresenterBase<IApplicationOptionsView>
    {
        #region --- Fields ---
        /// <summary>
        /// These are the settings that RestoreDefaults resets; they are not exposed to the view
        /// through this model.
        /// </summary>
        private readonly IApplicationSettings m_Settings;
        private readonly IServiceLocator m_ServiceLocator;
        private readonly IRcpSettings m_RcpSettings;
        #endregion

        #region --- Properties ---
        public DelegateCommand<object> CloseCommand { get; private set; }
        public DelegateCommand<object> RestoreDefaultsCommand { get; private set; }

        /// <summary>
        /// The constructor stores its dependencies, creates the commands, links the view back to
        /// this model and makes the shell its owner.
        /// </summary>
        public ApplicationOptionsViewPresentationModel(IApplicationOptionsView view, IShell shell,
            IRcpSettings rcpSettings,IApplicationSettings settings, IServiceLocator serviceLocator)
        {
            m_Settings = settings;
            m_ServiceLocator = serviceLocator;
            m_RcpSettings = rcpSettings;

            CloseCommand = new DelegateCommand<object>(ExecuteCloseCommand);
            RestoreDefaultsCommand = new DelegateCommand<object>(ExecuteRestoreDefaultsCommand);

            View = view;
            View.PresentationModel = this;
            View.ViewOwner = shell;
        }

        public IRcpSettings RcpSettings
        {
            get { return m_RcpSettings; }
        }
        #endregion

        #region --- Helper functions ---
        private void ExecuteCloseCommand(object arg)
        {
            View.Close();
        }

        private void ExecuteRestoreDefaultsCommand(object arg)
        {
            // The message box is looked up each time the command runs rather than injected through
            // the constructor.
            IMessageBox msgBox = m_ServiceLocator.GetInstance<IMessageBox>();
            MessageBoxViewResult result = msgBox.Show(Properties.Resources.Question, Properties.Resources.RestoreDefaultSettings, MessageBoxViewButtons.YesNo, MessageBoxViewIcons.Question);

            // Only an explicit Yes restores the defaults; No or any other result leaves the
            // settings unchanged.
            if (result == MessageBoxViewResult.Yes)
            {
                m_Settings.RestoreDefaults();
            }
        }
        #endregion
    }
}
