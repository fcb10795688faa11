using System.Diagnostics;
using Microsoft.Practices.Composite.Logging;

namespace WpfRcp.Core.Services
{
    /// <summary>
    /// Provides access to logging functionality.
    /// </summary>
    public interface ILoggerService : ILoggerFacade
    {
        /// <summary>
        /// Logs the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="category">The category.</param>
        /// <param name="traceEventType">Type of the trace event.</param>
        /// <param name="title">The title.</param>
        void Log(string message, string category, TraceEventType traceEventType, string title);
    }
}
