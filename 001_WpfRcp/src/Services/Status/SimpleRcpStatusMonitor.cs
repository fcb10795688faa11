using System;
using WpfRcp.Core.Common;
using WpfRcp.Core.Services.Status;

namespace WpfRcp.Services.Status
{
    /// <summary>
    /// Names a running task and passes cancelling and sending to the background on; the status
    /// window binds to it.
    /// </summary>
    public class SimpleRcpStatusMonitor : BindableBase, ISimpleRcpStatusMonitor
    {
        private readonly Action m_CancelAction;
        private string m_TaskName;
        private string m_SubtaskName;

        public SimpleRcpStatusMonitor(string taskName, bool isBackgroundable, bool isCancelable, Action cancelAction)
        {
            m_TaskName = taskName;
            Backgroundable = isBackgroundable;
            Cancelable = isCancelable;
            m_CancelAction = cancelAction;
        }

        public event EventHandler SentToBackground;

        public event EventHandler Disposed;

        public string TaskName
        {
            get { return m_TaskName; }
            set { m_TaskName = value; OnPropertyChanged("TaskName"); }
        }

        public string SubtaskName
        {
            get { return m_SubtaskName; }
            set { m_SubtaskName = value; OnPropertyChanged("SubtaskName"); }
        }

        public bool Cancelable { get; private set; }

        public bool Backgroundable { get; private set; }

        /// <summary>
        /// Does nothing unless the task is cancelable.
        /// </summary>
        public void Cancel()
        {
            if (Cancelable && m_CancelAction != null)
                m_CancelAction();
        }

        /// <summary>
        /// Does nothing unless the task is backgroundable.
        /// </summary>
        public void SendToBackground()
        {
            if (Backgroundable)
                Raise(SentToBackground);
        }

        /// <summary>
        /// Ends the monitoring: whoever shows the monitor lets it go.
        /// </summary>
        public void Dispose()
        {
            Raise(Disposed);
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
