using System;

namespace WpfRcp.Core.Threading
{
    /// <summary>
    /// Values that indicate the task status.
    /// </summary>
    public enum TaskStatus
    {
        /// <summary>
        /// Task is in queue
        /// </summary>
        Queued,

        /// <summary>
        /// Task is running
        /// </summary>
        Running,

        /// <summary>
        /// Task is finished successfuly
        /// </summary>
        Completed,

        /// <summary>
        /// Task was cancelled by user
        /// </summary>
        Cancelled,

        /// <summary>
        /// An error occured during task execution
        /// </summary>
        Error,
    }

    /// <summary>
    /// An interface to inform the user about the status of a can be executed by an <see
    /// cref="ITaskService"/>.
    /// </summary>
    public interface ITaskResult : IAsyncResult
    {
        /// <summary>
        /// Occurs when the state of the job changes.
        /// </summary>
        event EventHandler<EventArgs> StateChanged;

        /// <summary>
        /// Gets the status of the job result.
        /// </summary>
        /// <value>The status.</value>
        TaskStatus Status { get; }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        /// <value>The exception.</value>
        Exception Exception { get; }

        /// <summary>
        /// Cancels the job.
        /// </summary>
        void Cancel();
    }
}
