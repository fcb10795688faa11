/*
 * Keeps a table of named actions and runs them on request. Each registration wraps either an
 * ICommand or a delegate in a RegisteredAction stored under its key, together with an optional
 * check and fallback. Keys stay unique for the life of the service. Every invoke overload funnels
 * into InvokeAction, which looks up the key, applies the command's own CanExecute or the
 * delegate's check, and then runs either the action or the fallback. The Explicit overloads pass
 * null for both the check and fallback parameters, while the FullExplicit ones let the caller
 * supply them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using WpfRcp.Core.Services;

namespace WpfRcp.Services
{
    /// <summary>
    /// Actions registered by key: a command or a delegate, each with an optional check and an
    /// alternative that runs when the check fails.
    /// </summary>
    public class ActionService : IActionService
    {
        /// <summary>
        /// Keys use the default string comparer, so lookup is ordinal and case-sensitive, and a
        /// null key throws from the dictionary.
        /// </summary>
        private readonly Dictionary<string, RegisteredAction> m_Actions = new Dictionary<string, RegisteredAction>();

        public void RegisterAction(string key, ICommand command)
        {
            RegisterAction(key, command, null);
        }

        /// <summary>
        /// A command carries its own CanExecute, so no separate check is taken here; the
        /// alternative runs when the command refuses.
        /// </summary>
        public void RegisterAction(string key, ICommand command, Action<object> alternativeAction)
        {
            if (command == null)
                throw new ArgumentNullException("command");
            Add(key, new RegisteredAction { Command = command, AlternativeAction = alternativeAction });
        }

        public void RegisterAction(string key, Delegate action)
        {
            RegisterAction(key, action, null, null);
        }

        public void RegisterAction(string key, Delegate action, Func<object, bool> canExecute)
        {
            RegisterAction(key, action, canExecute, null);
        }

        /// <summary>
        /// A null canExecute means the delegate runs on every invoke.
        /// </summary>
        public void RegisterAction(string key, Delegate action, Func<object, bool> canExecute, Action<object> alternativeAction)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            Add(key, new RegisteredAction { Action = action, CanExecute = canExecute, AlternativeAction = alternativeAction });
        }

        /// <summary>
        /// Runs the action when its check passes for canExecuteParameter: a command is executed
        /// with that parameter, a delegate is invoked with args and its result returned. Otherwise
        /// the alternative runs with alternativeActionParameter and null is returned.
        /// </summary>
        /// <exception cref="ArgumentException">no action has the key</exception>
        public object InvokeAction(string action, object canExecuteParameter, object alternativeActionParameter, params object[] args)
        {
            RegisteredAction registered;
            if (!m_Actions.TryGetValue(action, out registered))
                throw new ArgumentException("No action is registered under " + action + ".", "action");

            var command = registered.Command;
            // A command is checked through its CanExecute. A delegate registered without a check
            // counts as passing.
            if (command != null ? command.CanExecute(canExecuteParameter)
                    : registered.CanExecute == null || registered.CanExecute(canExecuteParameter))
            {
                // A delegate gets args through DynamicInvoke, so their count and types must fit
                // its parameters, and a void delegate yields null. Example: a Func<int, int, int>
                // that adds its arguments, registered as "add", returns 5 boxed from
                // ExplicitInvokeAction("add", 2, 3). An exception thrown inside the delegate
                // arrives wrapped in a TargetInvocationException.
                if (command == null)
                    return registered.Action.DynamicInvoke(args);
                // A command ignores args and receives the check parameter instead, and the caller
                // always gets null.
                command.Execute(canExecuteParameter);
                return null;
            }
            // When the check fails and no alternative exists, nothing runs and the caller gets
            // null, the same result a command or void delegate gives.
            if (registered.AlternativeAction != null)
                registered.AlternativeAction(alternativeActionParameter);
            return null;
        }

        public object ExplicitInvokeAction(string action)
        {
            // Null is the check parameter here, so a command's CanExecute(null) decides, and a
            // failed check calls the alternative with null.
            return InvokeAction(action, null, null);
        }

        public object ExplicitInvokeAction(string action, object arg1)
        {
            return InvokeAction(action, null, null, arg1);
        }

        public object ExplicitInvokeAction(string action, object arg1, object arg2)
        {
            return InvokeAction(action, null, null, arg1, arg2);
        }

        public object ExplicitInvokeAction(string action, object arg1, object arg2, object arg3)
        {
            return InvokeAction(action, null, null, arg1, arg2, arg3);
        }

        public object FullExplicitInvokeAction(string action, object canExecuteParam, object alternativeActionParam)
        {
            return InvokeAction(action, canExecuteParam, alternativeActionParam);
        }

        public object FullExplicitInvokeAction(string action, object canExecuteParam, object alternativeActionParam, object arg1)
        {
            return InvokeAction(action, canExecuteParam, alternativeActionParam, arg1);
        }

        public object FullExplicitInvokeAction(string action, object canExecuteParam, object alternativeActionParam, object arg1, object arg2)
        {
            return InvokeAction(action, canExecuteParam, alternativeActionParam, arg1, arg2);
        }

        public object FullExplicitInvokeAction(string action, object canExecuteParam, object alternativeActionParam, object arg1, object arg2, object arg3)
        {
            return InvokeAction(action, canExecuteParam, alternativeActionParam, arg1, arg2, arg3);
        }

        /// <exception cref="ArgumentException">the key is taken</exception>
        private void Add(string key, RegisteredAction action)
        {
            // A second registration under a key fails and leaves the first one in place.
            if (m_Actions.ContainsKey(key))
                throw new ArgumentException("An action is already registered under " + key + ".", "key");
            m_Actions.Add(key, action);
        }

        /// <summary>
        /// The RegisterAction overloads set exactly one of Command or Action, and InvokeAction
        /// picks its branch by which one is set.
        /// </summary>
        private sealed class RegisteredAction
        {
            public ICommand Command;
            public Delegate Action;
            public Func<object, bool> CanExecute;
            public Action<object> AlternativeAction;
        }
    }
}
