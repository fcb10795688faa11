namespace WpfRcp.Startup
{
    using Caliburn.Core;
    using Core.Services;
    using Core.Startup;

    /// <summary>
    /// Runs the start-up steps in order: containers, Caliburn's configuration, the registrations
    /// and initialization of services, presenters and views, then the configured start, which
    /// creates the shell and initializes the modules.
    /// </summary>
    public abstract class CaliburnBootstrapper
    {
        protected CaliburnBootstrapper(IApplication application)
        {
            Application = application;
        }

        protected IApplication Application { get; private set; }

        /// <summary>
        /// The application's container; null until Run creates it.
        /// </summary>
        protected IContainerFacade Container { get; private set; }

        protected abstract IContainerFacade CreateContainer();

        protected abstract IContainer CreateCaliburnContainer();

        protected virtual void ConfigureCaliburn(CoreConfiguration configuration)
        {
        }

        protected virtual void RegisterServices()
        {
        }

        protected virtual void InitializeServices()
        {
        }

        protected virtual void RegisterPresenters()
        {
        }

        protected virtual void RegisterViews()
        {
        }

        protected virtual void BeforeStart(CoreConfiguration core)
        {
        }

        protected virtual void AfterStart()
        {
        }

        public void Run()
        {
            Container = CreateContainer();
            var caliburnContainer = CreateCaliburnContainer();
            var core = new CoreConfiguration(caliburnContainer);
            ConfigureCaliburn(core);

            RegisterServices();
            // The settings service holds the one instance of the application settings.
            caliburnContainer.ConfigureWith(new[]
            {
                new ComponentInfo { Service = typeof(IApplicationSettings), Instance = Container.Resolve<ISettingsService>().Settings }
            });
            InitializeServices();
            RegisterPresenters();
            RegisterViews();

            BeforeStart(core);
            core.Start();
            AfterStart();
        }
    }
}
