/*
 * Routes the application logging interface to a single log4net logger. Both Log overloads reduce
 * their input to a Category and pass it to DoLog, which calls the matching log4net method. The
 * TraceEventType overload converts its value first through ParseTraceEventType.
 */
using System;
using System.Diagnostics;
using log4net;
using Microsoft.Practices.Composite.Logging;
using WpfRcp.Core.Services;

namespace WpfRcp.Logging.Log4Net
{
    /// <summary>
    /// The <see cref="Log4NetLoggerService"/> class implements the <see cref="ILoggerService"/> 
    /// to provide a implementation of the application logging interface utilizing the Log4NET 
    /// open source logging package.
    /// </summary>
    public class Log4NetLoggerService : ILoggerService
    {
        #region ILoggerFacade Members

        public void Log(String message, String category, TraceEventType traceEventType, String title)
        {
            // The category and title arguments are dropped, so only the message and the mapped
            // severity reach log4net.
            this.DoLog(message, ParseTraceEventType(traceEventType));
        }

        public void Log(String message, Category category, Priority priority)
        {
            // Priority has no effect on the output, and the category alone picks the log4net
            // level.
            this.DoLog(message, category);
        }

        #endregion

        private void DoLog(String message, Category category)
        {
            // Any Category value without a case here writes nothing.
            switch (category)
            {
                case Category.Debug:
                    Logger.Debug(message);
                    break;
                case Category.Exception:
                    Logger.Error(message);
                    break;
                case Category.Info:
                    Logger.Info(message);
                    break;
                case Category.Warn:
                    Logger.Warn(message);
                    break;
            }
        }

        /// <summary>
        /// Collapses the ten named TraceEventType values into four categories. For example, Start,
        /// Stop and Transfer all log at Info, while Critical and Error both log at Error.
        /// </summary>
        private static Category ParseTraceEventType(TraceEventType traceEventType)
        {
            switch (traceEventType)
            {
                case TraceEventType.Information:
                case TraceEventType.Start:
                case TraceEventType.Stop:
                case TraceEventType.Suspend:
                case TraceEventType.Resume:
                case TraceEventType.Transfer:
                {
                    return Category.Info;
                }
                case TraceEventType.Critical:
                case TraceEventType.Error:
                {
                    return Category.Exception;
                }
                case TraceEventType.Verbose:
                {
                    return Category.Debug;
                }
                case TraceEventType.Warning:
                {
                    return Category.Warn;
                }
                // Reached only by values outside the named members, such as (TraceEventType)0,
                // which then log as Debug.
                default:
                {
                    return Category.Debug;
                }
            }
        }

        /// <summary>
        /// A single static logger, named after this class, receives every message. Output therefore
        /// cannot be filtered by the caller's category string.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Log4NetLoggerService));
    }
}
