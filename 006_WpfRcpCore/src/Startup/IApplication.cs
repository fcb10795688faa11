/*
 * Wraps the parts of a WPF application that the core uses: the exit and unhandled dispatcher
 * exception events, the root visual, the shutdown mode and shutdown itself.
 */
using System.Windows;
using System.Windows.Threading;

namespace WpfRcp.Core.Startup
{
    public interface IApplication
    {
        event ExitEventHandler Exit;
        event DispatcherUnhandledExceptionEventHandler DispatcherUnhandledException;
        DependencyObject RootVisual { get; set; }
        ShutdownMode ShutdownMode { get; set; }

        void Shutdown();
        /// <summary>
        /// This overload also passes an exit code.
        /// </summary>
        void Shutdown(int code);
    }
}
