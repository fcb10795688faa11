using System;
using System.Collections.Generic;
using System.Windows;
using Caliburn.Core;
using Caliburn.PresentationFramework;
using Caliburn.Prism;

namespace WpfRcp.Helpers.Caliburn
{
    /// <summary>
    /// A module that can configure the container with its components right at startup instead of
    /// waiting for the shell.
    /// </summary>
    public class ExtendedCompositeApplicationLibraryModule : CompositeApplicationLibraryModule
    {
        private bool m_ImmediateComponentLoading;

        public ExtendedCompositeApplicationLibraryModule(IConfigurationHook hook, Func<DependencyObject> createShell) : base(hook, createShell)
        {            
        }

        /// <summary>
        /// By default the framework loads components after the shell is loaded. Using immediate component loading will load components directly after application startup.
        /// This is needed to bind components in xaml-resources. Usually components are loaded in the Shell class. In this case, however, the components would be loaded too late to be useful in xaml resources.  
        /// </summary>
        public CompositeApplicationLibraryModule WithImmediateComponentLoading()
        {
            // Components are registered here first. The flag is set afterwards, because
            // GetComponents returns nothing once it is set.
            var container = (IContainer) ServiceLocator;
            container.ConfigureWith(GetComponents());

            m_ImmediateComponentLoading = true;

            return this;
        }

        protected override IEnumerable<ComponentInfo> GetComponents()
        {            
            // Once components are loaded immediately, returning none here keeps the base startup
            // from registering them a second time.
            if(m_ImmediateComponentLoading)
                yield break;
            
            foreach (ComponentInfo componentInfo in base.GetComponents())
            {
                yield return componentInfo;
            }
        }
    }
}
