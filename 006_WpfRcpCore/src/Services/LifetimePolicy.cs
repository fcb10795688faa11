namespace WpfRcp.Core.Services
{
    /// <summary>
    /// Defines the lifetime of a registered instance.
    /// </summary>
    public enum LifetimePolicy
    {
        /// <summary>
        /// One instance is shared.
        /// </summary>
        Singleton,

        /// <summary>
        /// A new instance is created each time.
        /// </summary>
        Transient,

        /// <summary>
        /// One instance per thread.
        /// </summary>
        PerThread,
    }
}
