// Stand-in for Caliburn v1's core configuration, written from this project's callers: a
// container behind a service locator, modules that add components to it, and a start that
// runs the modules in the order they were configured.
using System;
using System.Collections.Generic;
using System.Threading;
using CommonServiceLocator;

namespace Caliburn.Core
{
    public enum ComponentLifetime
    {
        Singleton,
        PerRequest
    }

    /// <summary>
    /// A registration: a service mapped to an implementation type, or to an instance.
    /// </summary>
    public class ComponentInfo
    {
        public Type Service { get; set; }

        public Type Implementation { get; set; }

        public object Instance { get; set; }

        public ComponentLifetime Lifetime { get; set; }
    }

    /// <summary>
    /// A service locator that takes registrations.
    /// </summary>
    public interface IContainer : IServiceLocator
    {
        void ConfigureWith(IEnumerable<ComponentInfo> components);
    }

    /// <summary>
    /// What a fluent configuration step hangs on to.
    /// </summary>
    public interface IConfigurationHook
    {
        CoreConfiguration Core { get; }
    }

    /// <summary>
    /// The configuration of one application: its container and its modules.
    /// </summary>
    public class CoreConfiguration : IConfigurationHook
    {
        private readonly List<CaliburnModule> m_Modules = new List<CaliburnModule>();

        /// <summary>
        /// Makes the container the service locator of the application and registers it as
        /// IServiceLocator and IContainer.
        /// </summary>
        public CoreConfiguration(IContainer container)
        {
            if (container == null)
                throw new ArgumentNullException("container");
            Container = container;
            container.ConfigureWith(new[]
            {
                new ComponentInfo { Service = typeof(IServiceLocator), Instance = container },
                new ComponentInfo { Service = typeof(IContainer), Instance = container }
            });
            ServiceLocator.SetLocatorProvider(() => container);
        }

        public IContainer Container { get; private set; }

        CoreConfiguration IConfigurationHook.Core
        {
            get { return this; }
        }

        public PresentationFramework.PresentationFrameworkModule WithPresentationFramework()
        {
            return new PresentationFramework.PresentationFrameworkModule(this);
        }

        internal void Add(CaliburnModule module)
        {
            m_Modules.Add(module);
        }

        /// <summary>
        /// Starts the modules in the order they were configured.
        /// </summary>
        public void Start()
        {
            foreach (var module in m_Modules)
                module.Start();
        }
    }

    /// <summary>
    /// A configuration step that adds components and work at start.
    /// </summary>
    public abstract class CaliburnModule : IConfigurationHook
    {
        protected CaliburnModule(IConfigurationHook hook)
        {
            Core = hook.Core;
            Core.Add(this);
        }

        public CoreConfiguration Core { get; private set; }

        public IServiceLocator ServiceLocator
        {
            get { return Core.Container; }
        }

        protected virtual IEnumerable<ComponentInfo> GetComponents()
        {
            yield break;
        }

        /// <summary>
        /// Registers the components, then initializes.
        /// </summary>
        internal void Start()
        {
            Core.Container.ConfigureWith(GetComponents());
            Initialize();
        }

        protected virtual void Initialize()
        {
        }
    }
}

namespace Caliburn.Core.Invocation
{
    /// <summary>
    /// Runs work on the UI thread, known through its synchronization context.
    /// </summary>
    public static class Execute
    {
        private static SynchronizationContext s_UIContext;

        /// <summary>
        /// Takes the calling thread as the UI thread.
        /// </summary>
        public static void InitializeWithUIThread()
        {
            s_UIContext = SynchronizationContext.Current;
        }

        public static void OnUIThread(Action action)
        {
            var context = s_UIContext;
            if (context == null || context == SynchronizationContext.Current)
                action();
            else
                context.Send(state => action(), null);
        }
    }
}
