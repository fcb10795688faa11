using System;
using WpfRcp.Core.Services.Status;
using WpfRcp.Core.Threading;
using WpfRcp.Core.Views;

namespace WpfRcp.Core.Services
{
    /// <summary>
    /// Manages creation and display of status overlay.
    /// </summary>
    public interface IStatusManager
    {
        /// <summary>
        /// Creates the wait cursor.
        /// </summary>
        /// <returns></returns>
        IDisposable CreateWaitCursor();


        /// <summary>
        /// Creates a simple status monitor for a job. A simple monitor has naming, cancel and
        /// background support but no work tracking.
        /// </summary>
        ISimpleRcpStatusMonitor CreateSimpleStatusMonitor(string taskName, Job job, IProgressView progressView);

        /// <summary>
        /// Creates a simple status monitor from explicit background and cancel flags. cancelAction
        /// is passed along with them.
        /// </summary>
        ISimpleRcpStatusMonitor CreateSimpleStatusMonitor(string taskName, bool isBackgroundable, bool isCancelable, 
            Action cancelAction, IProgressView progressView);


        /// <summary>
        /// Creates the status monitor.
        /// </summary>
        /// <param name="taskName">Name of the task.</param>
        /// <param name="job">The job.</param>
        /// <param name="progressView">Progress view.</param>
        /// <returns></returns>
        IRcpStatusMonitor CreateStatusMonitor(string taskName, Job job, IProgressView progressView);

        /// <summary>
        /// Creates the status monitor.
        /// </summary>
        /// <param name="taskName">Name of the task.</param>
        /// <param name="isBackgroundable">if set to <c>True</c> [is backgroundable].</param>
        /// <param name="isCancelable">if set to <c>True</c> [is cancelable].</param>
        /// <param name="cancelAction">The cancel action.</param>
        /// <param name="progressView">Progress view</param>
        /// <returns></returns>
        IRcpStatusMonitor CreateStatusMonitor(string taskName, bool isBackgroundable, bool isCancelable, Action cancelAction
                                              , IProgressView progressView);
    }
}
