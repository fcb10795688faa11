/*
 * Adds work counting to the simple status monitor and lets a task split into subtasks. BeginTask
 * sets the total and resets the count. Worked adds to the count and passes a scaled amount up to
 * the parent. NewSubtaskMonitor makes a child that shares the parent's name, flags and cancel
 * action.
 */
using System;
using System.Collections.Generic;
using WpfRcp.Core.Services.Status;

namespace WpfRcp.Services.Status
{
    /// <summary>
    /// A status monitor that also counts the work done. A subtask's work counts towards its parent
    /// in proportion to the share the parent gave it.
    /// </summary>
    public class RcpStatusMonitor : SimpleRcpStatusMonitor, IRcpStatusMonitor
    {
        private readonly List<IRcpStatusMonitor> m_SubtaskMonitors = new List<IRcpStatusMonitor>();
        private readonly RcpStatusMonitor m_Parent;
        private readonly double m_ShareOfParent;
        private double m_TotalWork;
        private double m_WorkDone;

        public RcpStatusMonitor(string taskName, bool isBackgroundable, bool isCancelable, Action cancelAction)
            : base(taskName, isBackgroundable, isCancelable, cancelAction)
        {
        }

        /// <summary>
        /// A subtask's cancel action is its parent's Cancel method.
        /// </summary>
        private RcpStatusMonitor(RcpStatusMonitor parent, double shareOfParent)
            : base(parent.TaskName, parent.Backgroundable, parent.Cancelable, parent.Cancel)
        {
            m_Parent = parent;
            m_ShareOfParent = shareOfParent;
        }

        public double TotalWork
        {
            get { return m_TotalWork; }
        }

        public double WorkDone
        {
            get { return m_WorkDone; }
        }

        public IEnumerable<IRcpStatusMonitor> SubtaskMonitors
        {
            get { return m_SubtaskMonitors; }
        }

        public void BeginTask(double totalWork)
        {
            m_TotalWork = totalWork;
            m_WorkDone = 0;
            OnPropertyChanged("TotalWork");
            OnPropertyChanged("WorkDone");
        }

        public void Worked(double work)
        {
            m_WorkDone += work;
            OnPropertyChanged("WorkDone");
            // Progress moves up only once BeginTask has set a positive total. Example: a subtask
            // made with share 10 that began with total 50 turns Worked(5) into Worked(1) on its
            // parent, which may pass it further up the same way.
            if (m_Parent != null && m_TotalWork > 0)
                m_Parent.Worked(work / m_TotalWork * m_ShareOfParent);
        }

        public IRcpStatusMonitor NewSubtaskMonitor(double totalSubWork)
        {
            // The argument becomes the amount of this monitor's work that the subtask stands for
            // once it is fully done.
            var monitor = new RcpStatusMonitor(this, totalSubWork);
            m_SubtaskMonitors.Add(monitor);
            return monitor;
        }
    }
}
