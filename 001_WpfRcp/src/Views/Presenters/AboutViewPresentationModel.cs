/*
 * Drives the about box. It shows a version line chosen by whether the process is 32-bit or 64-bit,
 * rebuilds that line when the language changes, opens the module list window, and closes that
 * window when the about box closes. The constructor wires the commands, links the view to this
 * model, makes the shell its owner and hooks the view's Closing event, then fills the version text
 * and subscribes to the language event. Both the open command and the closing handler resolve the
 * module list model from the container, so the handler can only close the list that was opened if
 * the container returns the same instance both times.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Threading;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Unity;
using WpfRcp.Core;
using WpfRcp.Core.Globals;
using WpfRcp.Core.Services;
using WpfRcp.Core.Views;
using WpfRcp.Core.Views.Presenters;
using System.Globalization;

namespace WpfRcp.Views.Presenters
{
    public class AboutViewPresentationModel : PresenterBase<IAboutView>
    {
        #region --- Fields ---

        /// <summary>
        /// The container is kept so that the module list model is resolved when it is needed rather
        /// than at construction.
        /// </summary>
        private readonly IUnityContainer m_Container;
        private readonly IRcpSettings m_RcpSettings;
        private string m_VersionString;

        #endregion

        #region --- Properties ---
        public AboutViewPresentationModel(IAboutView view, IShell shell, IUnityContainer container, IEventAggregator eventAggregator, IRcpSettings rcpSettings)
        {
            m_Container = container;
            m_RcpSettings = rcpSettings;

            CloseCommand = new DelegateCommand<object>(ExecuteCloseCommand);
            OpenModuleInfoCommand = new DelegateCommand<object>(ExecuteOpenModulesInfoCommand);

            View = view;
            View.PresentationModel = this;
            View.ViewOwner = shell;
            View.Closing += ViewClosingHandler;

            // The version text is filled once here; after this it changes only when
            // LanguageChangedEvent fires.
            DataBind();

            // With no thread option or keep-alive flag, Prism's defaults apply: the handler runs
            // on the publisher's thread, and the event holds only a weak reference to this model.
            eventAggregator.GetEvent<LanguageChangedEvent>().Subscribe(LanguageChangedHandler);
        }

        public DelegateCommand<object> CloseCommand { get; private set; }
        public DelegateCommand<object> OpenModuleInfoCommand { get; private set; }

        public string VersionString
        {
            get { return m_VersionString; }

            private set
            {
                m_VersionString = value;
                OnPropertyChanged("VersionString");
            }
        }

        public IRcpSettings RcpSettings
        {
            get { return m_RcpSettings; }
        }
        #endregion

        #region --- Methods ---

        public void DataBind()
        {
            // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so it picks which
            // resource format string is used; the assembly version is the only argument passed to
            // that format.
            if (IntPtr.Size == 4)
            {
                VersionString = string.Format(Properties.Resources.VersionString32, Assembly.GetExecutingAssembly().GetName().Version);
            }
            else
            {
                VersionString = string.Format(Properties.Resources.VersionString64, Assembly.GetExecutingAssembly().GetName().Version);
            }
        }

        /// <summary>
        /// The culture argument is not used; DataBind reads the resource string again, so the text
        /// follows the culture the resources resolve to at that moment.
        /// </summary>
        private void LanguageChangedHandler(CultureInfo args)
        {
            DataBind();
        }
        #endregion

        #region --- Helper functions ---
        private void ExecuteOpenModulesInfoCommand(object param)
        {
            ModulesInfoPresentationModel presentationModel = m_Container.Resolve<ModulesInfoPresentationModel>();
            // The about view is passed in as the owner; ModulesInfoPresentationModel.Show returns
            // at once if the list is already shown, so pressing the command twice does not move
            // the about box twice.
            presentationModel.Show(View);
        }

        private void ExecuteCloseCommand(object param)
        {
            View.Close();
        }

        /// <summary>
        /// The module list window moves the about box when shown, and its Close puts the box back,
        /// so it is closed with the about box, by the Close button or by the title bar.
        /// </summary>
        private void ViewClosingHandler(object sender, CancelEventArgs e)
        {
            ModulesInfoPresentationModel presentationModel = m_Container.Resolve<ModulesInfoPresentationModel>();

            if (presentationModel.IsShown)
            {
                presentationModel.Close();
            }
        }

        #endregion
    }
}
