/*
 * Holds one log4net event's details as a plain ILogEntry record for the application's log list.
 */
using System;
using log4net.Core;
using WpfRcp.Core.Services;

namespace WpfRcp.Logging.Log4Net
{
    public class Log4NetLogEntry : ILogEntry
    {
        #region ILogEntry Members

        public String Message { get; set; }
        /// <summary>
        /// This is log4net's Level object, so callers can compare severities rather than names.
        /// </summary>
        public Level Level { get; set; }
        public String Domain { get; set; }
        public String ThreadName { get; set; }
        public DateTime TimeStamp { get; set; }

        #endregion
    }
}
