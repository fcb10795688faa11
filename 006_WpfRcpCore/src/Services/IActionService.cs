using System;
using System.Windows.Input;

namespace WpfRcp.Core.Services
{
    /// <summary>
    /// Manages actions.
    /// </summary>
    public interface IActionService
    {
        /// <summary>
        /// Invokes the action with the given key. Arguments can also be passed with this call.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="canExecuteParameter">Parameter for CanExecute() function.</param>
        /// <param name="alternativeActionParameter">Parameter for <see cref="ICommand.Execute"/>.</param>
        /// <param name="args">Arguments to be supplied to <see cref="Delegate.DynamicInvoke"/>.</param>
        /// <returns>Result of <see cref="Delegate.DynamicInvoke"/>.s</returns>
        object InvokeAction(string action, object canExecuteParameter, object alternativeActionParameter, params object[] args);

        /// <summary>
        /// Registers an action given its key with the service.
        /// </summary>
        /// <param name="key">The action's key.</param>
        /// <param name="command">Action to be executed when <see cref="InvokeAction(string, object, object, object[])"/> is called.</param>
        void RegisterAction(string key, ICommand command);

        /// <summary>
        /// Registers an action given its key with the service.
        /// </summary>
        /// <param name="key">The action's key.</param>
        /// <param name="command">Action to be executed when <see cref="InvokeAction(string, object, object, object[])"/> is called.</param>
        /// <param name="alternativeAction">Action to be executed when <see cref="ICommand.CanExecute"/> returns <see langword="false"/></param>
        void RegisterAction(string key, ICommand command, Action<object> alternativeAction);

        /// <summary>
        /// Registers an action identified by the given key with the <see cref="IActionService"/>.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="action">The delegate of the method to be invoked.</param>
        void RegisterAction(string key, Delegate action);

        /// <summary>
        /// Registers an action identified by the given key with the <see cref="IActionService"/>.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="action">he delegate of the method to be invoked.</param>
        /// <param name="canExecute"> Delegate returning value is queried prior to execution of action</param>
        void RegisterAction(string key, Delegate action, Func<object, bool> canExecute);

        /// <summary>
        /// Registers an action identified by the given key with the <see cref="IActionService"/>.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="action">he delegate of the method to be invoked.</param>
        /// <param name="canExecute"> Delegate returning value is queried prior to execution of action</param>
        /// <param name="alternativeAction">Action to be executed when <see cref="canExecute"/> returns <see
        /// langword="false"/></param>
        void RegisterAction(string key, Delegate action, Func<object, bool> canExecute, Action<object> alternativeAction);


        /// <summary>
        /// Invokes the action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <returns>Result of action.</returns>
        object ExplicitInvokeAction(string action);

        /// <summary>
        /// Invokes the action with an argument.
        /// </summary>
        /// <param name="arg1">The argument.</param>
        /// <returns>Result of action.</returns>
        object ExplicitInvokeAction(string action, object arg1);

        /// <summary>
        /// Invokes the action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="arg1">The argument.</param>
        /// <param name="arg2">Argument 2.</param>
        /// <returns>Result of action.</returns>
        object ExplicitInvokeAction(string action, object arg1, object arg2);

        /// <summary>
        /// Invokes the action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="arg1">The argument.</param>
        /// <param name="arg2">Argument 2.</param>
        /// <param name="arg3">Argument 3.</param>
        /// <returns>Result of action.</returns>
        object ExplicitInvokeAction(string action, object arg1, object arg2, object arg3);


        /// <summary>
        /// Invokes the action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="canExecuteParam">Parameter for CanExecute().</param>
        /// <param name="alternativeActionParam">Parameter for <c>Execute</c> of Alternative action</param>
        /// <returns>Result of action.</returns>
        object FullExplicitInvokeAction(string action, object canExecuteParam, object alternativeActionParam);

        /// <summary>
        /// Invokes the action with an argument.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="canExecuteParam">Parameter for CanExecute().</param>
        /// <param name="alternativeActionParam">Parameter for <c>Execute</c> of Alternative action</param>
        /// <param name="arg1">The argument.</param>
        /// <returns>Result of action.</returns>
        object FullExplicitInvokeAction(string action, object canExecuteParam, object alternativeActionParam, object arg1);

        /// <summary>
        /// Invokes the action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="canExecuteParam">Parameter for CanExecute().</param>
        /// <param name="alternativeActionParam">Parameter for <c>Execute</c> of Alternative action</param>
        /// <param name="arg1">The argument.</param>
        /// <param name="arg2">Argument 2.</param>
        /// <returns>Result of action.</returns>
        object FullExplicitInvokeAction(string action, object canExecuteParam, object alternativeActionParam, object arg1, object arg2);

        /// <summary>
        /// Invokes the action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="canExecuteParam">Parameter for CanExecute().</param>
        /// <param name="alternativeActionParam">Parameter for <c>Execute</c> of Alternative action</param>
        /// <param name="arg1">The argument.</param>
        /// <param name="arg2">Argument 2.</param>
        /// <param name="arg3">Argument 3.</param>
        /// <returns>Result of action.</returns>
        object FullExplicitInvokeAction(string action, object canExecuteParam, object alternativeActionParam, object arg1, object arg2, object arg3);
    }
}
