using System;
using System.Threading;
using WpfRcp.Core.Threading.Internal;

namespace WpfRcp.Core.Threading
{
    /// <summary>
    /// Specifies on which thread Job.Run() method is executed.
    /// </summary>
    public enum JobThreadOptions
    {
        /// <summary>
        /// Job is executed on normal thread.
        /// </summary>
        JobThread,

        /// <summary>
        /// Job is executed on the UI thread.
        /// </summary>
        UIThread
    }

    /// <summary>
    /// Occurs when job is invoked;
    /// </summary>
    /// <param name="state">Object passed to Job Run method.</param>
    public delegate void JobStart(object state);

    /// <summary>
    /// State of an undergoing job
    /// </summary>
    public enum JobState
    {
        /// <summary>
        /// Job is in default state. All events can occur.
        /// </summary>
        Ready,

        /// <summary>
        /// Job is being executed.
        /// </summary>
        Running,

        /// <summary>
        /// Job was finished successfuly.
        /// </summary>
        Completed,

        /// <summary>
        /// Cancelation of the job was requested.
        /// </summary>
        CancelRequested,

        /// <summary>
        /// Job execution was aborted. Only <see cref="Job.Cancelled" />'s can be raised.
        /// </summary>
        Canceled,
   
        /// <summary>
        /// Exception occured during job execution.
        /// </summary>
        Error,
    }

    /// <summary>
    /// Whether a job may be cancelled and sent to the background.
    /// </summary>
    public class JobOptions
    {
        public JobOptions(bool isCancelable, bool isBackgroundable)
        {
            IsCancelable = isCancelable;
            IsBackgroundable = isBackgroundable;
        }

        public bool IsCancelable { get; private set; }

        public bool IsBackgroundable { get; private set; }
    }

    /// <summary>
    /// Runs work off the calling thread.
    /// </summary>
    public interface IAsyncExecutor
    {
        void Execute(Action work);
    }

    /// <summary>
    /// Runs each piece of work on a thread of its own.
    /// </summary>
    public class DelegateBasedAsyncExecutor : IAsyncExecutor
    {
        public void Execute(Action work)
        {
            new Thread(() => work()) { IsBackground = true }.Start();
        }
    }

    /// <summary>
    /// Runs work on the thread pool, at most the given number of pieces at a time.
    /// </summary>
    public class ThreadPoolBasedAsyncExecutor : IAsyncExecutor
    {
        private readonly SemaphoreSlim m_Slots;

        public ThreadPoolBasedAsyncExecutor(int maxConcurrency)
        {
            m_Slots = new SemaphoreSlim(maxConcurrency, maxConcurrency);
        }

        public void Execute(Action work)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                m_Slots.Wait();
                try
                {
                    work();
                }
                finally
                {
                    m_Slots.Release();
                }
            });
        }
    }

    /// <summary>
    /// The executor that jobs run through.
    /// </summary>
    public static class JobConfigurator
    {
        private static IAsyncExecutor s_Executor = new DelegateBasedAsyncExecutor();

        internal static IAsyncExecutor Executor
        {
            get { return s_Executor; }
        }

        public static void SetExecutor(IAsyncExecutor executor)
        {
            if (executor == null)
                throw new ArgumentNullException("executor");
            s_Executor = executor;
        }
    }

    /// <summary>
    /// A named piece of work run through the configured executor. Its events are raised through
    /// the WPF dispatcher, on the UI thread.
    /// </summary>
    public class Job : ITask
    {
        private readonly JobStart m_Start;
        private readonly object m_Lock = new object();

        public Job(JobStart start, string name, JobOptions options)
        {
            if (start == null)
                throw new ArgumentNullException("start");
            m_Start = start;
            Name = name;
            Options = options;
            State = JobState.Ready;
        }

        public string Name { get; private set; }

        public JobOptions Options { get; private set; }

        public JobState State { get; private set; }

        public event EventHandler<TaskErrorEventArgs> Error;

        public event EventHandler<TaskCompletedEventArgs> Completed;

        /// <summary>
        /// Raised when Cancel is called, while the work may still be running.
        /// </summary>
        public event EventHandler<EventArgs> Cancelled;

        /// <exception cref="InvalidOperationException">the job was already run</exception>
        public void RunAsync()
        {
            if (State != JobState.Ready)
                throw new InvalidOperationException("The job " + Name + " has already been run.");
            JobConfigurator.Executor.Execute(() => Run());
        }

        /// <summary>
        /// Runs the work on the calling thread, unless the job was cancelled before.
        /// </summary>
        public object Run()
        {
            lock (m_Lock)
            {
                if (State != JobState.Ready)
                    return null;
                State = JobState.Running;
            }
            try
            {
                m_Start(null);
            }
            catch (Exception exception)
            {
                State = JobState.Error;
                Raise(Error, new TaskErrorEventArgs(this, exception));
                return null;
            }
            lock (m_Lock)
            {
                if (State == JobState.CancelRequested)
                {
                    State = JobState.Canceled;
                    return null;
                }
                State = JobState.Completed;
            }
            Raise(Completed, new TaskCompletedEventArgs(this, null));
            return null;
        }

        /// <summary>
        /// Stops a job that has not run, or asks a running one to stop; the work itself learns of
        /// it through Cancelled.
        /// </summary>
        public void Cancel()
        {
            lock (m_Lock)
            {
                if (State == JobState.Ready)
                    State = JobState.Canceled;
                else if (State == JobState.Running)
                    State = JobState.CancelRequested;
                else
                    return;
            }
            Raise(Cancelled, EventArgs.Empty);
        }

        private void Raise(Delegate handler, EventArgs e)
        {
            if (handler != null)
                WpfJobEventDispatcher.Default.Perform(handler, this, e);
        }
    }
}
