/*
 * A log4net appender that copies each event it receives into the application's LogManager as a
 * Log4NetLogEntry.
 */
using log4net.Appender;
using log4net.Core;
using WpfRcp.Services;

namespace WpfRcp.Logging.Log4Net
{
    public class LogManagerAppender : AppenderSkeleton
    {
        /// <summary>
        /// This is WpfRcp's LogManager, not log4net's, and it receives every appended entry.
        /// </summary>
        private readonly LogManager m_LogManager;

        public LogManagerAppender(LogManager logManager)
        {
            m_LogManager = logManager;
        }

        protected override void Append(LoggingEvent loggingEvent)
        {
            // The entry stores the rendered text and the event's level, domain, thread and time,
            // so readers never need the LoggingEvent itself.
            m_LogManager.AddEntry(new Log4NetLogEntry
                                      {
                                          Message = loggingEvent.RenderedMessage,
                                          Level = loggingEvent.Level,
                                          Domain = loggingEvent.Domain,
                                          ThreadName = loggingEvent.ThreadName,
                                          TimeStamp = loggingEvent.TimeStamp
                                      });
        }
    }
}
