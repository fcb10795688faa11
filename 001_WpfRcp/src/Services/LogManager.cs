using System.Collections.ObjectModel;
using Caliburn.Core.Invocation;
using WpfRcp.Core.Services;

namespace WpfRcp.Services
{
    /// <summary>
    /// The entries of the application log, which the log view lists. Entries may come from any
    /// thread; they are added on the UI thread.
    /// </summary>
    public class LogManager
    {
        private readonly ObservableCollection<ILogEntry> m_LogEntries = new ObservableCollection<ILogEntry>();

        public LogManager()
        {
            ReadOnlyLogEntries = new ReadOnlyObservableCollection<ILogEntry>(m_LogEntries);
        }

        public ReadOnlyObservableCollection<ILogEntry> ReadOnlyLogEntries { get; private set; }

        public void AddEntry(ILogEntry entry)
        {
            Execute.OnUIThread(() => { lock (m_LogEntries) m_LogEntries.Add(entry); });
        }

        public void Clear()
        {
            Execute.OnUIThread(() => { lock (m_LogEntries) m_LogEntries.Clear(); });
        }
    }
}
