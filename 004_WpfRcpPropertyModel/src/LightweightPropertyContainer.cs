using WpfRcp.PropertyModel.Core;

namespace WpfRcp.PropertyModel
{
    /// <summary>
    /// Represents a simple lightweight model type that stores property values directly as fields without change
    /// tracking.
    /// </summary>
    [System.Serializable]
    public class LightweightPropertyContainer : PropertyContainer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LightweightPropertyContainer"/> class.
        /// </summary>
        protected LightweightPropertyContainer()
            : this( null )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LightweightPropertyContainer"/> class with the specified parent node.
        /// </summary>
        /// <param name="parent">The parent node.</param>
        public LightweightPropertyContainer( IPropertyContainer parent )
            : base( parent, false )
        {
        }

        /// <summary>
        /// Gets the meta property manager for the current model instance or its parent.
        /// </summary>
        /// <param name="parent">The capturing parent.</param>
        /// <returns>The meta property manager.</returns>
        protected sealed override IMetaPropertyManager GetMetaPropertyManagerOverride( IPropertyContainer parent )
        {
            // Each call builds a new LightweightMetaPropertyManager for the given parent. The
            // override is sealed, so subclasses of this container cannot substitute a different
            // manager.
            return new LightweightMetaPropertyManager(parent);
        }
    }
}
