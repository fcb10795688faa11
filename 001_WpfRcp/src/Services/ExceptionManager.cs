/*
 * Formats an exception with its policy name and logs it at high priority, falling back to trace
 * output when no logger is available. It always reports the exception as handled.
 */
using System;
using System.Diagnostics;
using CommonServiceLocator;
using Microsoft.Practices.Composite.Logging;
using WpfRcp.Core.Services;

namespace WpfRcp.Services
{
    /// <summary>
    /// Logs an exception through the logger service, or through the trace listeners while no
    /// logger can be had.
    /// </summary>
    public class ExceptionManager : IExceptionManager
    {
        public bool HandleException(Exception exceptionToHandle, string policyName)
        {
            // The exception is formatted through ToString, so the text includes its type, message
            // and stack trace.
            var message = string.Format("{0}: {1}", policyName, exceptionToHandle);
            var logger = GetLogger();
            if (logger != null)
                logger.Log(message, Category.Exception, Priority.High);
            else
                Trace.TraceError(message);
            return true;
        }

        private static ILoggerFacade GetLogger()
        {
            try
            {
                // Null comes back when the service locator has no provider yet, or when resolving
                // the logger throws ActivationException.
                return ServiceLocator.IsLocationProviderSet ? ServiceLocator.Current.GetInstance<ILoggerService>() : null;
            }
            catch (ActivationException)
            {
                return null;
            }
        }
    }
}
