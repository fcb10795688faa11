/*
 * Base for Prism modules that the container builds. The constructor rejects a null container and
 * subscribes the module to the language-changed and application-started events. Initialize is
 * gated by LoadModule and runs the overridable hooks in order. GetModuleInfo provides an optional
 * info view for the modules-info region; SetupModuleInfo registers it the first time and swaps it
 * on later calls.
 */
namespace WpfRcp.Core.Common {
    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Composite.Modularity;
    using Microsoft.Practices.Composite.Presentation.Events;
    using Microsoft.Practices.Composite.Regions;
    using CommonServiceLocator;
    using Services;
    using WpfRcp.Core.Globals;

    /// <summary>
    /// Base for Prism modules. Initialize runs the registration hooks in a fixed order, and a
    /// language change replaces the module info.
    /// </summary>
    public abstract class ModuleBase : IModule {
        private readonly IContainerFacade m_Container;
        /// <summary>
        /// The info item currently shown; it stays null until GetModuleInfo first returns an item,
        /// and that null check decides between registering and replacing.
        /// </summary>
        private ModuleInfoItem m_InfoItem;
        
        protected ModuleBase(IContainerFacade container) {
            if(container == null) {
                throw new System.ArgumentNullException("container");
            }
            m_Container = container;
            // The event aggregator must already be registered in the container when any module is
            // constructed.
            IEventAggregator eventAggregator = Container.Resolve<IEventAggregator>();
            // Both handlers run on the UI thread. The true argument keeps a strong reference, so
            // the subscription holds the module alive.
            eventAggregator.GetEvent<LanguageChangedEvent>().Subscribe(OnLanguageChanged, ThreadOption.UIThread, true);            
            eventAggregator.GetEvent<ApplicationStartedEvent>().Subscribe(OnApplicationStartup, ThreadOption.UIThread, true);
        }

        protected virtual bool LoadModule() {
            return true;
        }

        protected virtual void PreInit() {
        }

        protected virtual void PostInit() {
        }

        protected virtual void RegisterServices() {
        }

        protected virtual void RegisterViews() {
        }

        protected virtual void RegisterMenus() {
        }

        /// <summary>
        /// Returning null means the module has no info view, and SetupModuleInfo then does nothing.
        /// </summary>
        protected virtual ModuleInfoItem GetModuleInfo() {
            return null;
        }

        protected virtual void OnLanguageChanged(System.Globalization.CultureInfo cultureInfo) {
            // This runs even when LoadModule returned false, because the subscription is made in
            // the constructor.
            SetupModuleInfo();
        }

        protected virtual void OnApplicationStartup(object param) {

        }

        protected IContainerFacade Container {
            get {
                return m_Container;
            }
        }

        /// <summary>
        ///  Register the ModuleInfo if any is available.
        /// </summary>
        private void SetupModuleInfo() {
            ModuleInfoItem infoItem = GetModuleInfo();
            if(infoItem != null) {
                IRegionManager regionManager = Container.Resolve<IRegionManager>();
                ModuleInfoItem oldItem = m_InfoItem;
                m_InfoItem = infoItem;
                // The lambda reads the field rather than capturing infoItem, so a region created
                // later receives the most recent item.
                if(oldItem == null) {
                    // Registered once; the region receives the item current when it is made.
                    regionManager.RegisterViewWithRegion(RegionNames.ModulesInfoRegion, () => m_InfoItem);
                } else if(regionManager.Regions.ContainsRegionWithName(RegionNames.ModulesInfoRegion)) {
                    // A later change replaces the shown item instead of adding another.
                    IRegion region = regionManager.Regions[RegionNames.ModulesInfoRegion];
                    // If the region does not exist yet, only the field changes, and the registered
                    // lambda supplies the new item when the region is created.
                    region.Remove(oldItem);
                    region.Add(infoItem);
                }
            }
        }
        
        void IModule.Initialize() {
            // Returning false skips every hook, including the info setup.
            if( LoadModule() ) {
                PreInit();
                RegisterServices();
                RegisterViews();
                RegisterMenus();
                // Info is set up after views and menus are registered and before PostInit.
                SetupModuleInfo();
                PostInit();
            }
        }

    }
}
