using System;

namespace WpfRcp.Core.Services
{
    /// <summary>
    /// One entry of the application log.
    /// </summary>
    public interface ILogEntry
    {
        string Message { get; }

        string Domain { get; }

        string ThreadName { get; }

        DateTime TimeStamp { get; }
    }
}
