using System;

namespace WpfRcp.Core.Threading
{
    /// <summary>
    /// Task completed event
    /// </summary>
    public class TaskCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// Object of <see cref="ITask"/>
        /// </summary>
        private readonly ITask m_Task;

        /// <summary>
        /// Object of return value of <see cref="ITask.Run"/>
        /// </summary>
        private readonly object m_Result;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskCompletedEventArgs"/> class.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="val">The result.</param>
        /// <exception cref="ArgumentNullException">
        /// ???task??? is <see langword="null"/>.
        /// </exception>
        public TaskCompletedEventArgs(ITask task, object val)
        {
            // Only the task is required. The result may be null, because ITask.Run can return
            // nothing.
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            m_Task = task;
            // Both values are fixed here, so a handler on any thread sees the same task and
            // result.
            m_Result = val;
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        /// <value>The task.</value>
        public ITask Task
        {
            get { return m_Task; }
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>The result.</value>
        public object Result
        {
            get { return m_Result; }
        }
    }
}
