/*
 * Backs the toolbar. It reuses the first tab presenter's OpenAndDisplayFileCommand and adds
 * WaitCommand, which runs Wait as a job lasting up to about twenty seconds and displays a progress
 * view for it. Wait and the job's Cancelled and Completed handlers share the m_StopRequested flag.
 * The handlers are attached before the job starts, and the progress view is shown after RunAsync.
 * Error shows a failure message, while Completed and Cancelled both end in ShowJobEnd.
 */
using System.Threading;
using Microsoft.Practices.Composite.Presentation.Commands;
using WpfRcp.Core.Services;
using WpfRcp.Core.Threading;
using WpfRcp.Core.Views;
using WpfRcp.Core.Views.Presenters;

namespace WpfRcp.Modules.Panels.Views.Presenters
{

    /// <summary>
    /// Creates the Toolbar presentation model
    /// </summary>
    public class ToolbarPresentationModel : PresenterBase<IToolbarView>
    {

        private readonly IContainerFacade m_Container;
        private FirstTabPresentationModel m_Model;
        /// <summary>
        /// Checked by Wait once per second to end the loop early; set in the Cancelled handler, and
        /// cleared both by ShowJobEnd and at the end of Wait.
        /// </summary>
        private bool m_StopRequested = false;


        public DelegateCommand<object> OpenAndDisplayFileCommand { get; set; }
        public DelegateCommand<object> WaitCommand { get; private set; }



        /// <summary>
        /// Creates a new ToolbarPresentationModel instance
        /// </summary>
        /// <param name="toolbarView">the Toolbar view</param>
        /// <param name="model">the first tab presentation model</param>
        /// <param name="container">the dependency injection container</param>
        public ToolbarPresentationModel(IToolbarView toolbarView, FirstTabPresentationModel model, IContainerFacade container)
        {
            View = toolbarView;
            View.Model = this;
            m_Model = model;
            m_Container = container;
            // The same command object is reused, so toolbar and menu entries run the same handler
            // against the same FileName.
            OpenAndDisplayFileCommand = m_Model.OpenAndDisplayFileCommand;
            WaitCommand = new DelegateCommand<object>(ExecuteWaitCommand);
        }

        private void Wait(object state)
        {
            // Twenty one-second sleeps cap the job at about 20 seconds; the flag is read after
            // each sleep, so a stop is noticed within about one second.
            for (int i = 0; i < 20; i++)
            {
                Thread.Sleep(1000);
                if (m_StopRequested)
                    break;
            }
            // Cleared on exit so that a later run is not stopped at its first check.
            m_StopRequested = false;
        }

        private void ExecuteWaitCommand(object p)
        {
            var job = new Job(Wait, Properties.Resources.WaitJobName, new JobOptions(true, true));
            IWindowedProgressView view = m_Container.Resolve<IWindowedProgressView>();
            IShell shell = m_Container.Resolve<IShell>();
            view.OwnerView = shell;
            var statusManager = m_Container.Resolve<IStatusManager>();
            statusManager.CreateSimpleStatusMonitor(Properties.Resources.WaitJobName, job, view);
            // All three handlers are attached before RunAsync, so an event raised as soon as the
            // job starts is not missed.
            job.Error += ((s, e) =>
            {
                var messageBox = m_Container.Resolve<IMessageBox>();
                messageBox.Show(Properties.Resources.Error, Properties.Resources.JobFailed,
                                MessageBoxViewButtons.OK, MessageBoxViewIcons.Error);
            });
            job.Completed += ((s, e) =>
            {
                this.ShowJobEnd();
            });
            job.Cancelled += ((s, e) =>
            {
                this.m_StopRequested = true;
                this.ShowJobEnd();
            });
            job.RunAsync();
            // Called after RunAsync, so the job is already running when the progress view appears.
            view.ShowDialog();
        }

        /// <summary>
        /// Shared end path for Completed and Cancelled: shows the JobEnded message and then clears
        /// the stop flag.
        /// </summary>
        private void ShowJobEnd()
        {
            var messageBox = m_Container.Resolve<IMessageBox>();
            messageBox.Show(Properties.Resources.JobEnded, Properties.Resources.JobEnded, 
                MessageBoxViewButtons.OK, MessageBoxViewIcons.Information);
            this.m_StopRequested = false;
        }
    }
}
