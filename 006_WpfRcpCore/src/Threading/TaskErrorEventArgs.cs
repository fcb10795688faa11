using System;

namespace WpfRcp.Core.Threading
{
    /// <summary>
    /// Task error event arguments
    /// </summary>
    public class TaskErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Object of <see cref="Exception"/>
        /// </summary>
        private readonly Exception m_Exception;

        /// <summary>
        /// Object of <see cref="ITask"/>
        /// </summary>
        private readonly ITask m_Task;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskErrorEventArgs"/> class.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="exception">The exception.</param>
        /// <exception cref="ArgumentNullException">
        /// ???task??? is <see langword="null"/>.
        /// or
        /// ???exception??? is <see langword="null"/>.
        /// </exception>
        public TaskErrorEventArgs(ITask task, Exception exception)
        {
            // Both arguments are required, so handlers can read Task and Exception without
            // checking for null.
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }

            // An error event with no exception has nothing to report, so it is rejected rather
            // than passed on.
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            m_Task = task;
            m_Exception = exception;
        }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        /// <value>The exception.</value>
        public Exception Exception
        {
            get { return m_Exception; }
        }

        /// <summary>
        /// Gets the task.
        /// </summary>
        /// <value>The task.</value>
        public ITask Task
        {
            get { return m_Task; }
        }
    }
}
