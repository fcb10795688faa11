// Stand-in for Caliburn v1's Unity adapter, written from this project's callers: a service
// locator over a Unity container that takes Caliburn's registrations.
using System;
using System.Collections.Generic;
using Caliburn.Core;
using CommonServiceLocator;
using Unity;
using Unity.Lifetime;

namespace Caliburn.Unity
{
    public class UnityAdapter : ServiceLocatorImplBase, IContainer
    {
        private readonly IUnityContainer m_Container;

        public UnityAdapter(IUnityContainer container)
        {
            if (container == null)
                throw new ArgumentNullException("container");
            m_Container = container;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return m_Container.Resolve(serviceType, key);
        }

        /// <summary>
        /// The named registrations of the service.
        /// </summary>
        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return m_Container.ResolveAll(serviceType);
        }

        public void ConfigureWith(IEnumerable<ComponentInfo> components)
        {
            foreach (var component in components)
            {
                if (component.Instance != null)
                    m_Container.RegisterInstance(component.Service, null, component.Instance, new ContainerControlledLifetimeManager());
                else if (component.Lifetime == ComponentLifetime.Singleton)
                    m_Container.RegisterType(component.Service, component.Implementation, null, new ContainerControlledLifetimeManager());
                else
                    m_Container.RegisterType(component.Service, component.Implementation, null, new TransientLifetimeManager());
            }
        }
    }
}
