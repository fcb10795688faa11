using System;

namespace WpfRcp.Core.Services.Status
{
    /// <summary>
    /// Progress monitor capable of task naming, cancelation and sending to background.
    /// </summary>
    public interface ISimpleRcpStatusMonitor : IDisposable
    {
        /// <summary>
        /// Name of the currently running task.
        /// </summary>
        string TaskName { get; set; }

        /// <summary>
        /// Name of the currently running sub task.
        /// </summary>
        string SubtaskName { get; set; }

        /// <summary>
        /// Tells whether the process represented by this status monitor can be cancelled.
        /// </summary>
        /// <value><see langword="true"/> if can be cancelled; otherwise, <see langword="false"/>.</value>
        bool Cancelable { get; }

        /// <summary>
        /// Tells whether the process represented by this status monitor can be send to background.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if this instance is backgroundable; otherwise, <see langword="false"/>.
        /// </value>
        bool Backgroundable { get; }

        /// <summary>
        /// If process is <see cref="Cancelable"/> calling this method will cancel it.
        /// </summary>
        void Cancel();

        /// <summary>
        /// Must be used by the progress dialog to send the process to the background.
        /// </summary>
        void SendToBackground();
    }
}
