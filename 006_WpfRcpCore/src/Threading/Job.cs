using System;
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
        /// Job execution was aborted. Only <see cref="Job.Canceled" />'s can be raised.
        /// </summary>
        Canceled,
   
        /// <summary>
        /// Exception occured during job execution.
        /// </summary>
        Error,
    }

}
