// Stand-in for the Composite Application Library's DelegateCommand, written from this
// project's callers.
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Composite.Presentation.Commands
{
    /// <summary>
    /// A command that calls a delegate, with an optional can-execute check.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> m_ExecuteMethod;
        private readonly Func<T, bool> m_CanExecuteMethod;

        public DelegateCommand(Action<T> executeMethod)
            : this(executeMethod, null)
        {
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            if (executeMethod == null)
                throw new ArgumentNullException("executeMethod");
            m_ExecuteMethod = executeMethod;
            m_CanExecuteMethod = canExecuteMethod;
        }

        /// <summary>
        /// Handlers are held by strong references in this stub, unlike the Composite Application
        /// Library's DelegateCommand, which keeps them through weak references, so a subscriber
        /// here stays alive as long as the command.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(T parameter)
        {
            return m_CanExecuteMethod == null || m_CanExecuteMethod(parameter);
        }

        public void Execute(T parameter)
        {
            m_ExecuteMethod(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute((T)parameter);
        }

        void ICommand.Execute(object parameter)
        {
            Execute((T)parameter);
        }
    }
}
