/*
 * Drives the jobs view. It exposes the framework settings, a command that cancels the Job passed
 * as its parameter, and a display name read from resources.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using WpfRcp.Core.Services;
using WpfRcp.Core.Threading;
using WpfRcp.Core.Views;
using WpfRcp.Core.Views.Presenters;
using WpfRcp.Properties;

namespace WpfRcp.Views.Presenters
{
    public class JobsViewPresentationModel : PresenterBase<IJobsView>
    {
        #region --- Fields ---
        private readonly IRcpSettings m_RcpSettings;
        #endregion

        #region --- Properties ---
        public DelegateCommand<Job> CancelOperationCommand { get; private set; }

        public JobsViewPresentationModel(IJobsView view, IRcpSettings rcpSettings)
        {
            m_RcpSettings = rcpSettings;

            CancelOperationCommand = new DelegateCommand<Job>(ExecuteCancelOperationCommand);

            View = view;
            View.PresentationModel = this;
        }

        public IRcpSettings RcpSettings 
        {
            get { return m_RcpSettings; }
        }

        /// <summary>
        /// A null parameter, such as a command invoked with no selected job, is ignored. The method
        /// is static because it uses no state of this model.
        /// </summary>
        private static void ExecuteCancelOperationCommand(Job operation)
        {
            if (operation != null)
                operation.Cancel();
        }

        public string DisplayName
        {
            // The name is read from resources on each get. No PropertyChanged is raised for it, so
            // a bound label updates only when it reads the value again.
            get { return Resources.Jobs; }
        }

        #endregion
    }
}
