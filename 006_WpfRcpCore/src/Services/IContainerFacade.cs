namespace WpfRcp.Core.Services
{
    /// <summary>
    /// Registers and resolves types in the application's container.
    /// </summary>
    public interface IContainerFacade
    {
        /// <summary>
        /// Registers a mapping that gives a new instance on each resolve.
        /// </summary>
        void Register<TFrom, TTo>() where TTo : TFrom;

        void Register<TFrom, TTo>(LifetimePolicy lifetimePolicy) where TTo : TFrom;

        /// <summary>
        /// Resolves a registered type; a concrete class is built even when not registered.
        /// </summary>
        T Resolve<T>();
    }
}
