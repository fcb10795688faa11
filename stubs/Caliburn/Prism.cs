// Stand-in for Caliburn v1's Composite Application Library integration, written from this
// project's callers: registers the Composite services, and at start maps the region adapters,
// creates the shell, gives it the region manager and initializes the catalog's modules.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Core;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;

namespace Caliburn.Prism
{
    public class CompositeApplicationLibraryModule : CaliburnModule
    {
        private readonly Func<DependencyObject> m_CreateShell;
        private Action<RegionAdapterMappings> m_AfterConfigureRegionAdapterMappings;
        private IModuleCatalog m_ModuleCatalog;

        public CompositeApplicationLibraryModule(IConfigurationHook hook, Func<DependencyObject> createShell)
            : base(hook)
        {
            m_CreateShell = createShell;
        }

        public CompositeApplicationLibraryModule AfterConfigureRegionAdapterMappings(Action<RegionAdapterMappings> configure)
        {
            m_AfterConfigureRegionAdapterMappings = configure;
            return this;
        }

        public CompositeApplicationLibraryModule WithModuleCatalog(IModuleCatalog moduleCatalog)
        {
            m_ModuleCatalog = moduleCatalog;
            return this;
        }

        protected override IEnumerable<ComponentInfo> GetComponents()
        {
            yield return new ComponentInfo { Service = typeof(IEventAggregator), Implementation = typeof(EventAggregator) };
            yield return new ComponentInfo { Service = typeof(IRegionManager), Implementation = typeof(RegionManager) };
            yield return new ComponentInfo { Service = typeof(RegionAdapterMappings), Implementation = typeof(RegionAdapterMappings) };
        }

        protected override void Initialize()
        {
            var mappings = ServiceLocator.GetInstance<RegionAdapterMappings>();
            mappings.RegisterMapping(typeof(ContentControl), new ContentControlRegionAdapter());
            mappings.RegisterMapping(typeof(ItemsControl), new ItemsControlRegionAdapter());
            if (m_AfterConfigureRegionAdapterMappings != null)
                m_AfterConfigureRegionAdapterMappings(mappings);

            var shell = m_CreateShell();
            if (shell != null)
                RegionManager.SetRegionManager(shell, ServiceLocator.GetInstance<IRegionManager>());

            if (m_ModuleCatalog == null)
                return;
            foreach (var moduleInfo in m_ModuleCatalog.Modules)
            {
                var moduleType = Type.GetType(moduleInfo.ModuleType, true);
                ((IModule)ServiceLocator.GetInstance(moduleType)).Initialize();
            }
        }
    }
}
