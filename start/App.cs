/*
 * Entry point: on an STA thread, runs an App whose bootstrapper is a new Bootstrapper given this
 * App.
 */
using System;
using WpfRcp.Startup;

namespace WpfRcp.Start
{
    /// <summary>
    /// The application: starts the bootstrapper.
    /// </summary>
    public class App : ApplicationBase
    {
        [STAThread]
        public static void Main()
        {
            new App().Run();
        }

        protected override BootstrapperBase GetBootstrapper()
        {
            return new Bootstrapper(this);
        }
    }
}
