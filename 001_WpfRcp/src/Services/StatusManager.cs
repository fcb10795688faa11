/*
 * Creates status monitors and wires each one into the UI. A presenter binds the monitor to the
 * given progress view, the status view model lists it, and events on the monitor later close the
 * view or undo both steps. The job overloads also dispose the monitor when the job completes, is
 * cancelled or fails, which triggers that cleanup. CreateWaitCursor swaps the mouse cursor until
 * the returned object is disposed.
 */
using System;
using System.Windows.Input;
using Caliburn.Core.Invocation;
using WpfRcp.Core.Services;
using WpfRcp.Core.Services.Status;
using WpfRcp.Core.Threading;
using WpfRcp.Core.Views;
using WpfRcp.Core.Views.Presenters;
using WpfRcp.Services.Status;

namespace WpfRcp.Services
{
    /// <summary>
    /// Creates the monitors of running tasks: each is shown in its progress view while it runs
    /// and listed in the status window until disposed. Sending a task to the background closes
    /// its progress view; a job's monitor is disposed when the job ends.
    /// </summary>
    public class StatusManager : IStatusManager
    {
        private readonly IContainerFacade m_Container;

        public StatusManager(IContainerFacade container)
        {
            m_Container = container;
        }

        public IDisposable CreateWaitCursor()
        {
            return new WaitCursor();
        }

        public ISimpleRcpStatusMonitor CreateSimpleStatusMonitor(string taskName, Job job, IProgressView progressView)
        {
            return FollowJob(CreateSimpleStatusMonitor(taskName, job.Options.IsBackgroundable, job.Options.IsCancelable, job.Cancel, progressView), job);
        }

        public ISimpleRcpStatusMonitor CreateSimpleStatusMonitor(string taskName, bool isBackgroundable, bool isCancelable,
            Action cancelAction, IProgressView progressView)
        {
            return Show(new SimpleRcpStatusMonitor(taskName, isBackgroundable, isCancelable, cancelAction), progressView);
        }

        public IRcpStatusMonitor CreateStatusMonitor(string taskName, Job job, IProgressView progressView)
        {
            return FollowJob(CreateStatusMonitor(taskName, job.Options.IsBackgroundable, job.Options.IsCancelable, job.Cancel, progressView), job);
        }

        public IRcpStatusMonitor CreateStatusMonitor(string taskName, bool isBackgroundable, bool isCancelable, Action cancelAction,
            IProgressView progressView)
        {
            return Show(new RcpStatusMonitor(taskName, isBackgroundable, isCancelable, cancelAction), progressView);
        }

        private T Show<T>(T monitor, IProgressView progressView) where T : SimpleRcpStatusMonitor
        {
            var presenter = new ProgressViewPresentationModel(progressView) { Monitor = monitor };
            // The status view model is resolved on each call, so which list receives the monitor
            // depends on how the container registers that model.
            var monitors = m_Container.Resolve<StatusViewPresentationModel>().Monitors;
            // Changes to the list are marshalled to the UI thread, so monitors can be created from
            // any thread.
            Execute.OnUIThread(() => monitors.Add(monitor));
            // Going to the background only closes a windowed progress view; the monitor stays
            // listed until it is disposed.
            monitor.SentToBackground += (sender, e) => Close(progressView);
            monitor.Disposed += (sender, e) =>
            {
                // Disposal tears down the presenter, then removes the monitor from the list on the
                // UI thread.
                presenter.Dispose();
                Execute.OnUIThread(() => monitors.Remove(monitor));
            };
            return monitor;
        }

        private static T FollowJob<T>(T monitor, Job job) where T : ISimpleRcpStatusMonitor
        {
            // Whichever way the job ends, the monitor is disposed, which runs the cleanup set up
            // in Show.
            job.Completed += (sender, e) => monitor.Dispose();
            job.Cancelled += (sender, e) => monitor.Dispose();
            job.Error += (sender, e) => monitor.Dispose();
            return monitor;
        }

        private static void Close(IProgressView progressView)
        {
            // Only windowed progress views are closed; other kinds of view stay as they are.
            var window = progressView as IWindowedProgressView;
            if (window != null)
                Execute.OnUIThread(window.Close);
        }

        private sealed class WaitCursor : IDisposable
        {
            private readonly Cursor m_Previous;

            /// <summary>
            /// The previous override cursor is saved and put back on Dispose, so nested wait
            /// cursors restore correctly when disposed in reverse order. Example: an outer wait
            /// saves null and an inner one saves Wait. Disposing the inner one keeps Wait, and
            /// disposing the outer one clears the override.
            /// </summary>
            public WaitCursor()
            {
                m_Previous = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
            }

            public void Dispose()
            {
                Mouse.OverrideCursor = m_Previous;
            }
        }
    }
}
