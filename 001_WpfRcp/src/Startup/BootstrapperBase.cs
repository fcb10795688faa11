/*
 * Drives startup and shutdown of the application on top of a Caliburn bootstrapper. It builds a
 * Unity container filled from MEF catalogs, registers services, presenters and views (most as
 * singletons), and hands Caliburn a factory for the shell. Start records the arguments, shows an
 * optional fast splash and calls the base Run, which enters the hooks overridden here; as the
 * shell comes up, the splash is handed over or closed. The raw container field is shared by the
 * two container factories. IsRunning, set in Start and cleared on a failed startup, decides
 * whether OnExit saves settings and announces the stop, and all unhandled errors pass through one
 * handler that unpacks type-load failures.
 */
namespace WpfRcp.Startup
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition.Hosting;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using Caliburn.Core;
    using Caliburn.PresentationFramework.ApplicationModel;
    using Helpers.Caliburn;
    using Helpers.CompositePresentation;
    using Caliburn.Unity;
    using Core.Common;
    using Core.Controllers;
    using Core.Globals;
    using Core.Services;
    using Core.Services.Commands;
    using Core.Startup;
    using Core.Threading;
    using Core.Views;
    using Core.Views.Presenters;
    using MefContrib.Integration.Unity;
    using Microsoft.Practices.Composite;
    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Composite.Logging;
    using Microsoft.Practices.Composite.Modularity;
    using Microsoft.Practices.Composite.Presentation.Regions;
    using Microsoft.Practices.Composite.Regions;
    using Unity;
    using Properties;
    using Services;
    using Services.Commands;
    using Views;
    using Views.Controls;
    using Views.Presenters;
    using Views.Windows;

    /// <summary>
    ///     Represents a base bootstrapper for WpfRcp framework.
    /// </summary>
    public abstract class BootstrapperBase : CaliburnBootstrapper
    {
        /// <summary>
        /// Loaded once from GetSplashScreen in the constructor and null when that method is not
        /// overridden, so every use checks for null; it is shown in Start and closed either in
        /// CreateShell or in AfterStart.
        /// </summary>
        private readonly SplashScreen m_FastSplashScreen;
        /// <summary>
        /// Set only in CreateShell when the splash is enabled; AfterStart closes its view, and null
        /// there means the splash presenter was never created.
        /// </summary>
        private SplashViewPresentationModel m_SplashScreenPresenter;
        /// <summary>
        /// The raw Unity container, created in CreateContainer and wrapped both by the facade
        /// returned there and by the adapter from CreateCaliburnContainer, so CreateContainer has
        /// to run first or the adapter is built over null.
        /// </summary>
        private IUnityContainer m_Container;

        /// <summary>
        ///     Gets the IsRunning property.
        /// </summary>
        public bool IsRunning { get; private set; }

        /// <summary>
        ///     Gets the Args property.
        /// </summary>
        public IList<string> Args { get; private set; }

        /// <summary>
        ///     Creates new instance of BootstrapperBase class.
        /// </summary>
        /// <param name="application">The application.</param>
        protected BootstrapperBase(IApplication application)
            : base(application)
        {
            // GetSplashScreen is virtual and called from this constructor, so an override runs
            // before the derived class's constructor body and cannot rely on fields that body
            // sets.
            m_FastSplashScreen = GetSplashScreen();
        }

        /// <summary>
        ///     Sets the RCP settings.
        /// </summary>
        /// <param name="settings">An instance of RcpSettings class to modify.</param>
        protected abstract void SetRcpSettings(IRcpSettings settings);

        /// <summary>
        ///     Gets the module catalog.
        /// </summary>
        /// <returns>An instance of IModuleCatalog interface.</returns>
        protected abstract IModuleCatalog GetModuleCatalog();

        /// <summary>
        /// Registers the services.
        /// </summary>
        protected override void RegisterServices()
        {
            // Every mapping in this method except the command-line parser uses the singleton
            // policy, so each resolve of one of these contracts returns the same instance.
            Container.Register<IContainerFacade, UnityContainerFacade>(LifetimePolicy.Singleton);

            Container.Register<ISettingsService, SettingsService>(LifetimePolicy.Singleton);
            Container.Register<IExceptionManager, ExceptionManager>(LifetimePolicy.Singleton);
            Container.Register<IResourceManager, ResourceManagerImpl>(LifetimePolicy.Singleton);
            // The parser is registered without a lifetime policy, unlike the others here, so its
            // lifetime is whatever this Register overload uses by default.
            Container.Register<ICommandLineParser, CommandLineParser>();
            Container.Register<IWorkbenchService, WorkbenchService>(LifetimePolicy.Singleton);
            Container.Register<ILanguageService, LanguageService>(LifetimePolicy.Singleton);
            Container.Register<IThemeService, ThemeService>(LifetimePolicy.Singleton);
            Container.Register<IActionService, ActionService>(LifetimePolicy.Singleton);

            Container.Register<IActionRegistry, ActionRegistry>(LifetimePolicy.Singleton);
            Container.Register<IMenuRegistry, MenuRegistry>(LifetimePolicy.Singleton);
            Container.Register<IMenuItemFactory, MenuItemBasedMenuItemFactory>(LifetimePolicy.Singleton);
            Container.Register<IStatusManager, StatusManager>(LifetimePolicy.Singleton);
            Container.Register<IWindowManagerExt, WindowManagerExt>(LifetimePolicy.Singleton);
            Container.Register<IContextMenuItemProvider, ContextMenuItemProvider>(LifetimePolicy.Singleton);
            Container.Register<IContextMenuItemFactory, MenuItemBasedContextMenuItemFactory>(LifetimePolicy.Singleton);
            // As a singleton, the instance filled in InitializeServices is the same one later
            // passed to SetRcpSettings and resolved elsewhere.
            Container.Register<IRcpSettings, RcpSettings>(LifetimePolicy.Singleton);

            // Registered under its concrete type, so consumers must resolve
            // RegionBasedTabMenuDockManager itself rather than an interface.
            Container.Register<RegionBasedTabMenuDockManager, RegionBasedTabMenuDockManager>(LifetimePolicy.Singleton);
            Container.Register<IDialogController, Controllers.DialogController>(LifetimePolicy.Singleton);
        }

        /// <summary>
        /// Initializes the services.
        /// </summary>
        protected override void InitializeServices()
        {
            // Each resolve returns the singleton registered in RegisterServices, so the values set
            // below stay on the shared instances.
            ISettingsService settingsService = Container.Resolve<ISettingsService>();
            ILanguageService languageService = Container.Resolve<ILanguageService>();
            IThemeService themeService = Container.Resolve<IThemeService>();
            IRcpSettings rcpSettings = Container.Resolve<IRcpSettings>();

            languageService.CurrentCulture = settingsService.Settings.CurrentCulture;
            themeService.CurrentTheme = (Theme)settingsService.Settings.CurrentTheme;
            rcpSettings.StatusMessageLeft = Resources.Ready;

            // Chooses the executor given to JobConfigurator: a thread pool sized by the
            // ThreadPoolSize setting, or a delegate-based executor when the pool is turned off.
            if (settingsService.Settings.UseThreadPool)
            {
                JobConfigurator.SetExecutor(
                    new ThreadPoolBasedAsyncExecutor(settingsService.Settings.ThreadPoolSize));
            }
            else
            {
                JobConfigurator.SetExecutor(
                    new DelegateBasedAsyncExecutor());
            }

            // Runs last so the derived class sees, and can overwrite, the defaults set above, such
            // as the Ready status text.
            SetRcpSettings(rcpSettings);
        }


        /// <summary>
        /// Registers the presenters.
        /// </summary>
        protected override void RegisterPresenters()
        {
            // Presentation models are singletons, so every resolve of, for example,
            // AboutViewPresentationModel returns the same instance with whatever state it already
            // holds.
            Container.Register<LogViewPresentationModel, LogViewPresentationModel>(LifetimePolicy.Singleton);
            Container.Register<IShellPresentationModel, ShellPresentationModel>(LifetimePolicy.Singleton);
            Container.Register<ModulesInfoPresentationModel, ModulesInfoPresentationModel>(LifetimePolicy.Singleton); 
            Container.Register<AboutViewPresentationModel, AboutViewPresentationModel>(LifetimePolicy.Singleton);
            Container.Register<ApplicationOptionsViewPresentationModel, ApplicationOptionsViewPresentationModel>(LifetimePolicy.Singleton);
            Container.Register<CommonOptionsViewPresentationModel, CommonOptionsViewPresentationModel>(LifetimePolicy.Singleton);
            Container.Register<ThreadingOptionsViewPresentationModel, ThreadingOptionsViewPresentationModel>(LifetimePolicy.Singleton);
            Container.Register<StatusViewPresentationModel, StatusViewPresentationModel>(LifetimePolicy.Singleton);
        }

        /// <summary>
        /// Registers the views.
        /// </summary>
        protected override void RegisterViews()
        {
            // The shell and the windows and controls down to IJobsView are singletons; the message
            // box, status and progress types below have no lifetime policy and follow the Register
            // default.
            Container.Register<IShell, AvalonDockControls.Views.AvalonDockShell>(LifetimePolicy.Singleton); 
            Container.Register<IMenuControl, MenuControl>(LifetimePolicy.Singleton);
            Container.Register<IApplicationOptionsView, ApplicationOptionsWindow>(LifetimePolicy.Singleton);
            Container.Register<ILogView, LogWindow>(LifetimePolicy.Singleton);
            Container.Register<ISplashView, SplashScreenWindow>(LifetimePolicy.Singleton);
            Container.Register<IAboutView, AboutWindow>(LifetimePolicy.Singleton);
            Container.Register<IModulesInfoView, ModulesInfoWindow>(LifetimePolicy.Singleton);
            Container.Register<ICommonOptionsView, CommonOptions>(LifetimePolicy.Singleton);
            Container.Register<IThreadingOptionsView, ThreadingOptions>(LifetimePolicy.Singleton);
            Container.Register<IJobsView, JobsView>(LifetimePolicy.Singleton);
            
            // The message box contract maps to a presentation model, not a window;
            // OnUnhandledException resolves it to show the critical error.
            Container.Register<IMessageBox, MessageBoxViewPresentationModel>();

            Container.Register<IStatusView, StatusWindow>();
            Container.Register<IMessageBoxView, MessageBoxWindow>();
            Container.Register<IProgressView, ProgressControl>();
            Container.Register<IWindowedProgressView, ProgressWindow>();

            // Options views are registered by type, while the log region gets factories that
            // resolve a presentation model and return its View, so those models are built only
            // when the region asks for content.
            IRegionManager regionManager = Container.Resolve<IRegionManager>();
            regionManager.RegisterViewWithRegion(RegionNames.OptionsRegion, typeof(ICommonOptionsView));
            regionManager.RegisterViewWithRegion(RegionNames.OptionsRegion, typeof(IThreadingOptionsView));
            regionManager.RegisterViewWithRegion(RegionNames.LogRegion, () => Container.Resolve<LoggerViewPresentationModel>().View);
            regionManager.RegisterViewWithRegion(RegionNames.LogRegion, () => Container.Resolve<JobsViewPresentationModel>().View);
        }

        /// <summary>
        ///     Invoked when application exits.
        /// </summary>
        protected virtual void OnExit()
        {
            // Skipped when Start never ran or startup failed, because the container may then lack
            // the services used below.
            if (IsRunning)
            {
                ISettingsService settingsService = Container.Resolve<ISettingsService>();
                settingsService.Save();

                // Published with a null payload, so subscribers receive only the notification and
                // no data.
                Container
                    .Resolve<IEventAggregator>()
                    .GetEvent<ApplicationStoppedEvent>()
                    .Publish(null);

                Container
                    .Resolve<ILoggerService>()
                    .Log(Resources.AppStoppedSuccessfuly,
                        "WpfRcp.UI",
                        TraceEventType.Stop,
                        Resources.Application);
            }
        }

        /// <summary>
        ///     Invoked when unhandled exception is occured.
        /// </summary>
        protected virtual void OnUnhandledException(Exception exception)
        {
            // The error is handled and logged first, so it is recorded even if the message box
            // below cannot be shown.
            HandleException(exception);

            // Any failure while resolving or showing the message box is swallowed, so reporting an
            // error never throws a second exception out of this handler.
            try
            {
                // if error occurred outside initialization, just show message
                IMessageBox messageBox = Container.Resolve<IMessageBox>();

                messageBox.Show(
                        Resources.CriticalErrorTitle,
                        Resources.CriticalErrorMessage,
                        MessageBoxViewButtons.OK,
                        MessageBoxViewIcons.Error);
            }
            catch
            {
            }
        }

        /// <summary>
        ///     Invoked when unhandled exception is occured.
        /// </summary>
        protected virtual void OnStartupUnhandledException(Exception exception)
        {
            HandleException(exception);
            // The application never ran, so exit has nothing to save in a container that may be
            // missing or incomplete.
            IsRunning = false;
            // Exit code 1 reports the failed start to whatever launched the process.
            Application.Shutdown(1);
        }

        /// <summary>
        ///     Handles an exception.
        /// </summary>
        /// <param name="exception">A processing exception.</param>
        private void HandleException(Exception exception)
        {
            // Container can be null when startup failed before it existed; a fresh
            // ExceptionManager is then used, and the list of loaded types is not logged.
            var exceptionManager = Container != null ? Container.Resolve<IExceptionManager>() : new ExceptionManager();
            var logger = Container != null ? Container.Resolve<ILoggerService>() : null;

            // A type-load failure wraps the real causes, so the outer exception and then each
            // loader exception go to the manager in turn, with null entries dropped by
            // HandleExceptionCore.
            var typeLoadException = exception as ReflectionTypeLoadException;
            if (typeLoadException != null)
            {
                HandleExceptionCore(exception, exceptionManager);
                foreach (Exception loaderException in typeLoadException.LoaderExceptions)
                {
                    HandleExceptionCore(loaderException, exceptionManager);
                }

                // Types holds the types that did load and null for those that failed, so only
                // non-null names are listed; for example, three entries with one null give two
                // lines under the "Loaded types:" heading.
                if (typeLoadException.Types != null && typeLoadException.Types.Length > 0)
                {
                    var builder = new StringBuilder();
                    foreach (Type type in typeLoadException.Types)
                    {
                        if (type == null) continue;
                        builder.AppendLine(type.FullName);
                    }

                    if (logger != null)
                    {
                        logger.Log(
                                "Loaded types:\n" + builder,
                                Category.Debug,
                                Priority.High
                            );
                    }
                }
            }
            else
            {
                HandleExceptionCore(exception, exceptionManager);
            }
        }

        private void HandleExceptionCore(Exception exception, IExceptionManager exceptionManager)
        {
            // Null is ignored, so loader exceptions can be passed in without checking each one.
            if (exception == null)
                return;

            exceptionManager.HandleException(exception, "UI Global Policy");
        }

        /// <summary>
        /// Configures the <see cref="RegionAdapterMappings"/>.
        /// </summary>
        protected virtual void ConfigureRegionAdapterMappings(RegionAdapterMappings regionAdapterMappings)
        {
            // Regions placed on a Menu, MenuItem or ContextMenu are all filled through the
            // grouping adapter.
            regionAdapterMappings.RegisterMapping(typeof(Menu), Container.Resolve<GroupingItemsControlRegionAdapter>());
            regionAdapterMappings.RegisterMapping(typeof(MenuItem), Container.Resolve<GroupingItemsControlRegionAdapter>());
            regionAdapterMappings.RegisterMapping(typeof(ContextMenu), Container.Resolve<GroupingItemsControlRegionAdapter>());
        }

        /// <summary>
        /// Gets the splash screen.
        /// </summary>
        /// <returns>An instance of SplashScreen class.</returns>
        protected virtual SplashScreen GetSplashScreen()
        {
            // Returning null turns the fast splash off; a derived class overrides this to supply
            // one, which Start then shows before Run.
            return null;
        }

        /// <summary>
        /// Creates IoC container and populates it with parts available right at application startup
        /// </summary>
        /// <returns>An instance of IContainerFacade interface.</returns>
        protected override IContainerFacade CreateContainer()
        {
            m_Container = new UnityContainer();

            // Add all parts from the entry assembly
            m_Container.RegisterCatalog(new AssemblyCatalog(
                                Assembly.GetEntryAssembly()
                            ));

            // Also scans the assemblies in the directory ".", so parts from libraries placed there
            // are registered alongside those of the entry assembly.
            m_Container.RegisterCatalog(new DirectoryCatalog("."));

            return new UnityContainerFacade(m_Container);
        }

        /// <summary>
        ///     Creates the caliburn container.
        /// </summary>
        /// <returns>An instance of CaliburnContainer class.</returns>
        protected override IContainer CreateCaliburnContainer()
        {
            return new ExtendedUnityAdapter(m_Container);
        }

        /// <summary>
        ///     Configures the caliburn.
        /// </summary>
        /// <param name="configuration">An instance of caliburn core configuration.</param>
        protected override void ConfigureCaliburn(CoreConfiguration configuration)
        {
            // Passes CreateShell to the composite library setup as the shell factory and registers
            // ConfigureRegionAdapterMappings as the hook after the adapter mappings;
            // GetModuleCatalog is called once, while this configuration is built.
            configuration
                .WithPresentationFramework()
                .UsingWindowManager<RcpWindowManager>()
                .WithExtendedCompositeApplicationLibrary(CreateShell)
                .WithImmediateComponentLoading()
                .AfterConfigureRegionAdapterMappings(ConfigureRegionAdapterMappings)
                .WithModuleCatalog(GetModuleCatalog());
        }

        /// <summary>
        /// Creates the shell.
        /// </summary>
        /// <returns>The shell view.</returns>
        private DependencyObject CreateShell()
        {
            IApplicationSettings applicationSettings = Container.Resolve<IApplicationSettings>();

            // With the splash enabled, the presenter's window is shown before the fast splash
            // closes with a zero fade, so a splash stays visible throughout the handover.
            if (!applicationSettings.NoSplash)
            {
                m_SplashScreenPresenter = Container.Resolve<SplashViewPresentationModel>();
                m_SplashScreenPresenter.View.Show();

                if (m_FastSplashScreen != null)
                    m_FastSplashScreen.Close(TimeSpan.FromSeconds(0));
            }

            IShellPresentationModel shellPresentationModel = Container.Resolve<IShellPresentationModel>();
            IWindowManager windowManager = Container.Resolve<IWindowManager>();
            IViewStrategy viewStrategy = Container.Resolve<IViewStrategy>();

            // The shell view comes from the view strategy for the shell model and becomes the root
            // visual; OnLastWindowClose ends the application only when its last window closes or
            // Shutdown is called.
            DependencyObject view = (DependencyObject) viewStrategy.GetView(shellPresentationModel, null, null);
            Application.RootVisual = view;
            Application.ShutdownMode = ShutdownMode.OnLastWindowClose;

            // Shows the shell through the window manager, with ExecuteShutdownModel as the
            // shutdown callback.
            windowManager.Show(shellPresentationModel, null, ExecuteShutdownModel);

            // Initializs a splash screen presenter view.
            if (!applicationSettings.NoSplash)
            {
                // Done only after the shell has been shown, so the splash is given the
                // now-existing shell view as its owner and then focused.
                m_SplashScreenPresenter.View.ViewOwner = view;
                m_SplashScreenPresenter.View.Focus();
            }

            return view;
        }

        private void ExecuteShutdownModel(ISubordinate subordinate, Action completed)
        {
            // Calls completed at once without looking at the subordinate, so this callback adds no
            // step of its own when the shell shuts down.
            completed();
        }

        /// <summary>
        /// BeforeStarts the specified core.
        /// </summary>
        /// <param name="core">The core.</param>
        protected override void BeforeStart(CoreConfiguration core)
        {
            // The base hook runs first; Args, filled in Start, is then passed to the parser
            // resolved from the container.
            base.BeforeStart(core);

            ICommandLineParser commandLineParser = Container.Resolve<ICommandLineParser>();
            commandLineParser.Parse(Args);
        }

        /// <summary>
        /// Called after start.
        /// </summary>
        protected override void AfterStart()
        {
            IApplicationSettings applicationSettings = Container.Resolve<IApplicationSettings>();
            ILoggerService loggerService = Container.Resolve<ILoggerService>();

            loggerService.Log("Creating shell.", Category.Debug, Priority.Low);

            // Closes whichever splash is still open: with NoSplash set, CreateShell left the fast
            // splash open, so it is closed here; otherwise the fast splash is already gone and the
            // presenter's window is closed.
            if (applicationSettings.NoSplash)
            {
                if (m_FastSplashScreen != null)
                    m_FastSplashScreen.Close(TimeSpan.FromSeconds(0));
            }
            else
            {
                if (m_SplashScreenPresenter != null)
                    m_SplashScreenPresenter.View.Close();
            }

            IMenuRegistry registry = Container.Resolve<IMenuRegistry>();
            // Run is called on the menu registry only here, after the shell has been created.
            registry.Run();

            loggerService.Log(
                Resources.AppStartedSuccessfuly,
                "WpfRcp.UI",
                TraceEventType.Start,
                Resources.Application);

            loggerService.Log(
                String.Format(Resources.RunningOnClrVersion, Environment.Version),
                "WpfRcp.UI",
                TraceEventType.Information,
                Resources.Application
                );

            // RenderCapability.Tier keeps the rendering tier in its high word, so shifting right
            // by 16 gives 0, 1 or 2; for example, 0x00020000 becomes 2.
            int tierVersion = System.Windows.Media.RenderCapability.Tier >> 16;
            loggerService.Log(
                String.Format(Resources.TierDetected, tierVersion),
                "WpfRcp.UI",
                TraceEventType.Information,
                Resources.Application
                );

            // Reports the executor kind, reading the flag and pool size from IApplicationSettings,
            // not from the settings service used in InitializeServices.
            if (applicationSettings.UseThreadPool)
            {
                loggerService.Log(
                    String.Format(Resources.UsingThreadPoolBasedAsyncExec, applicationSettings.ThreadPoolSize),
                    "WpfRcp.UI",
                    TraceEventType.Information,
                    Resources.Application
                    );
            }
            else
            {
                // No arguments are supplied, so the resource text itself serves as the format
                // string.
                loggerService.Log(
                    String.Format(Resources.UsingDelegateBasedAsyncExec),
                    "WpfRcp.UI",
                    TraceEventType.Information,
                    Resources.Application
                    );
            }

            loggerService.Log(
                Resources.ShellStartedSuccesfully,
                "WpfRcp.UI",
                TraceEventType.Start,
                Resources.Application
                );

            // Published last, so subscribers run only after the shell is up and all the startup
            // messages have been logged.
            var eventAggregator = Container.Resolve<IEventAggregator>();
            eventAggregator
                .GetEvent<ApplicationStartedEvent>()
                .Publish(null);
        }

        #region Helpers

        /// <summary>
        /// Handles the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        internal void UnhandledException(Exception exception)
        {
            // These internal entry points forward to the protected virtual handlers, so a derived
            // bootstrapper can change the behaviour while callers in this assembly stay the same.
            OnUnhandledException(exception);
        }
        
        /// <summary>
        /// Handles an exception that occurred during startup.
        /// </summary>
        /// <param name="exception">The exception.</param>
        internal void StartupUnhandledException(Exception exception)
        {
            OnStartupUnhandledException(exception);
        }

        /// <summary>
        /// Startups the specified args.
        /// </summary>
        /// <param name="args">The command line.</param>
        internal void Start(string[] args)
        {
            // This is set before Run; a failed startup clears it again, so OnExit then skips its
            // shutdown steps.
            IsRunning = true;
            // The arguments are copied into a new list, so later changes to the caller's array do
            // not reach what BeforeStart parses; a null array throws here.
            Args = new List<string>(args);

            // Shown without auto-close, so it stays up until CreateShell or AfterStart closes it
            // explicitly.
            if (m_FastSplashScreen != null)
                m_FastSplashScreen.Show(false);

            Thread.CurrentThread.Name = "UI Thread";
            // Run belongs to the base bootstrapper, which enters the hooks overridden above.
            Run();
        }

        /// <summary>
        /// Exits the application.
        /// </summary>
        internal void Exit()
        {
            OnExit();
        }

        #endregion
    }
}
