/*
 * Translates container-neutral registration and resolve calls into Unity calls, mapping each
 * lifetime policy to a Unity lifetime manager.
 */
using System;
using Unity;
using Unity.Lifetime;
using WpfRcp.Core.Services;

namespace WpfRcp.Services
{
    /// <summary>
    /// <see cref="IContainerFacade"/> over a Unity container.
    /// </summary>
    public class UnityContainerFacade : IContainerFacade
    {
        private readonly IUnityContainer m_Container;

        public UnityContainerFacade(IUnityContainer container)
        {
            m_Container = container;
        }

        public void Register<TFrom, TTo>() where TTo : TFrom
        {
            // Without a policy, every resolve builds a new instance.
            Register<TFrom, TTo>(LifetimePolicy.Transient);
        }

        public void Register<TFrom, TTo>(LifetimePolicy lifetimePolicy) where TTo : TFrom
        {
            m_Container.RegisterType<TFrom, TTo>(CreateLifetimeManager(lifetimePolicy));
        }

        public T Resolve<T>()
        {
            return m_Container.Resolve<T>();
        }

        /// <summary>
        /// Singleton keeps one instance per container and PerThread one per thread. An undefined
        /// policy value throws instead of falling back to a default.
        /// </summary>
        private static ITypeLifetimeManager CreateLifetimeManager(LifetimePolicy lifetimePolicy)
        {
            switch (lifetimePolicy)
            {
                case LifetimePolicy.Singleton:
                    return new ContainerControlledLifetimeManager();
                case LifetimePolicy.Transient:
                    return new TransientLifetimeManager();
                case LifetimePolicy.PerThread:
                    return new PerThreadLifetimeManager();
                default:
                    throw new ArgumentOutOfRangeException("lifetimePolicy");
            }
        }
    }
}
