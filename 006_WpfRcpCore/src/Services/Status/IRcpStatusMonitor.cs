using System.Collections.Generic;

namespace WpfRcp.Core.Services.Status
{
    /// <summary>
    /// Progress monitor capable of progress reporting, task naming, cancelation and
    /// sending to background.
    /// </summary>
    public interface IRcpStatusMonitor : ISimpleRcpStatusMonitor
    {

        /// <summary>
        /// Should be called when process is started. Initializes <see cref="ISimpleRcpStatusMonitor.TaskName"/>, <see
        /// cref="SubtaskName"/> and <see cref="TotalWork"/> properties.
        /// </summary>
        /// <param name="totalWork">Amount of work that will be performed.</param>
        void BeginTask(double totalWork);

        /// <summary>
        /// Must be called when process has temporarily finished its work. Advances <see cref="WorkDone"/> by
        /// <paramref name="work"/>.
        /// </summary>
        /// <param name="work">Amount of work done since last call of this method.</param>
        void Worked(double work);        

        /// <summary>
        /// Starts a new sub task and creates <see cref="IRcpStatusMonitor"/> for it.
        /// </summary>
        /// <param name="totalSubWork">Maximum amount of work of the sub task.</param>
        /// <returns>Monitor of the sub task.</returns>
        IRcpStatusMonitor NewSubtaskMonitor(double totalSubWork);

        /// <summary>
        /// Gets the total work of the status monitor
        /// </summary>
        /// <value>The total work.</value>
        double TotalWork { get; }

        /// <summary>
        /// Work done.
        /// </summary>
        double WorkDone { get; }

        /// <summary>
        /// Gets the subtask monitors.
        /// </summary>
        /// <value>The subtask monitors.</value>
        IEnumerable<IRcpStatusMonitor> SubtaskMonitors { get; }
    }
}
