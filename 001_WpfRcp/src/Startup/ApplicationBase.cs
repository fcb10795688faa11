/*
 * Ties the WPF application lifecycle to a bootstrapper that a subclass supplies. The constructor
 * obtains the bootstrapper; startup passes it the command-line arguments, and exit notifies it
 * before the base exit handling runs. Exceptions thrown during start, or later on the dispatcher,
 * are routed to it. The explicit IApplication members forward to the Application members of the
 * same names.
 */
namespace WpfRcp.Startup
{
    using System.Windows;
    using System.Windows.Threading;
    using WpfRcp.Core.Startup;
    using Window = System.Windows.Window;

    public abstract class ApplicationBase : Application, IApplication
    {
        private readonly BootstrapperBase m_BootstrapperBase;

        protected abstract BootstrapperBase GetBootstrapper();

        protected ApplicationBase()
        {
            // This virtual call runs in the base constructor, so an override executes before the
            // subclass constructor body and cannot rely on fields that body sets.
            m_BootstrapperBase = this.GetBootstrapper();

            this.Resources.MergedDictionaries.Add(new AvalonDockControls.Resources.Common());
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            RunInReleaseMode(e);
        }

        private void RunInReleaseMode(StartupEventArgs e)
        {
            DispatcherUnhandledException += this.OnDispatcherUnhandledException;

            try
            {
                m_BootstrapperBase.Start(e.Args);

            }
            catch (System.Exception ex)
            {
                m_BootstrapperBase.StartupUnhandledException(ex);
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            m_BootstrapperBase.Exit();
            base.OnExit(e);
        }

        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            m_BootstrapperBase.UnhandledException(e.Exception);
            // Marking the exception handled keeps WPF from terminating the process after the
            // bootstrapper has been told.
            e.Handled = true;
        }

        public DependencyObject RootVisual
        {
            get { return this.MainWindow; }
            // A value that is not a Window sets MainWindow to null through the as cast.
            set { this.MainWindow = value as Window; }
        }

        void IApplication.Shutdown()
        {
            this.Shutdown();
        }

        void IApplication.Shutdown(int code)
        {
            this.Shutdown(code);
        }

        ShutdownMode IApplication.ShutdownMode
        {
            get { return this.ShutdownMode; }
            set { this.ShutdownMode = value; }
        }

        event ExitEventHandler IApplication.Exit
        {
            add { this.Exit += value; }
            remove { this.Exit -= value; }
        }

        event DispatcherUnhandledExceptionEventHandler IApplication.DispatcherUnhandledException
        {
            add { this.DispatcherUnhandledException += value; }
            remove { this.DispatcherUnhandledException -= value; }
        }

    }
}
