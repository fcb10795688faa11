using log4net.Config;
using Microsoft.Practices.Composite.Logging;
using Microsoft.Practices.Composite.Modularity;
using WpfRcp.Core.Services;
using WpfRcp.Core.Startup;
using WpfRcp.Logging.Log4Net;
using WpfRcp.Logging.Log4Net.Controls;
using WpfRcp.Services;
using WpfRcp.Startup;
using WpfRcp.Views;

namespace WpfRcp.Start
{
    /// <summary>
    /// Starts the framework with log4net logging into the log window and the panels module.
    /// </summary>
    public class Bootstrapper : BootstrapperBase
    {
        public Bootstrapper(IApplication application)
            : base(application)
        {
        }

        protected override void SetRcpSettings(IRcpSettings settings)
        {
            settings.AppName = "WpfRcp";
            settings.AppNameExtended = "WpfRcp sample application";
            settings.TaskBarAppName = "WpfRcp";
            settings.Authors = "WpfRcp developers";
            settings.Copyright = "Copyright (c) WpfRcp developers";
        }

        /// <summary>
        /// The panels module is internal to its assembly, so it is listed by type name.
        /// </summary>
        protected override IModuleCatalog GetModuleCatalog()
        {
            return new ModuleCatalog().AddModule("PanelsModule", "WpfRcp.Modules.Panels.PanelsModule, WpfRcp.Modules.Panels");
        }

        /// <summary>
        /// Logs through log4net, whose entries also go to the one log manager that the log
        /// window lists.
        /// </summary>
        protected override void RegisterServices()
        {
            base.RegisterServices();
            Container.Register<ILoggerService, Log4NetLoggerService>(LifetimePolicy.Singleton);
            Container.Register<ILoggerFacade, Log4NetLoggerService>(LifetimePolicy.Singleton);
            Container.Register<ILoggerView, Log4NetLoggerView>();
            Container.Register<LogManager, LogManager>(LifetimePolicy.Singleton);
            BasicConfigurator.Configure(new LogManagerAppender(Container.Resolve<LogManager>()));
        }
    }
}
