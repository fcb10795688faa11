using System;

namespace WpfRcp.PropertyModel
{
	using Core;
	using Properties;

    /// <summary>
    /// Provides functionality to copy properties between two models.
    /// </summary>
    public static class PropertyMapper
    {
        /// <summary>
        /// Copies the properties from provided source container to target container.
        /// </summary>
        /// <param name="source">The container which properties should be copied from.</param>
        /// <param name="target">The target container which properties should be copied to.</param>
        public static void CopyProperties(IPropertyContainer source, IPropertyContainer target)
        {
            // Both models must be of exactly the same runtime type; a derived instance is rejected
            // too, so one property set fits both.
            if (source.GetType() != target.GetType())
                throw new ArgumentException(Resources.ExceptionInstancesTypesNotSame);

            foreach (var metaProperty in source.GetProperties())
            {
                var value = source.GetValue(metaProperty);
                switch (metaProperty.PropertyKind)
                {
                    // Read-only permanent properties are skipped because they cannot be assigned
                    // without their key.
                    case MetaPropertyKind.Permanent:
                        if (!metaProperty.IsReadOnly)
                            target.SetValue(metaProperty, value);
                        break;
                    case MetaPropertyKind.Dynamic:
                        // A dynamic property is matched by name on the target, since each instance
                        // registers its own, and is created there with the source's metadata when
                        // missing; this requires the target to implement IDynamicPropertyRegistry.
                        var targetProperty = target.GetProperty(metaProperty.Name);
                        if (targetProperty == null)
                            targetProperty = target.RegisterDynamic(metaProperty.Name,
                                metaProperty.PropertyType, metaProperty.GetMetadata(source.GetType()));
                        target.SetValue(targetProperty, value);
                        break;
                    case MetaPropertyKind.Attached:
                        target.SetValue(metaProperty, value);
                        break;
                    // Transient values are computed from other properties, so they are not copied.
                    case MetaPropertyKind.Transient:
                        // no-op for transient property.
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Copies the properties from provided source container to target container
        /// and removes dynamic and attached properties of the target that the source does not have.
        /// </summary>
        /// <param name="source">The container which properties should be restored from.</param>
        /// <param name="target">The target container which properties should be restored.</param>
        public static void RestoreProperties(IPropertyContainer source, IPropertyContainer target)
        {
            // Values are copied first, so by the time the cleanup runs, every dynamic property of
            // the source already exists on the target and survives.
            CopyProperties(source, target);

            var sourceProperties = source.GetProperties();
            foreach (var metaProperty in target.GetProperties())
            {
                switch (metaProperty.PropertyKind)
                {
                    case MetaPropertyKind.Dynamic:
                        var targetMetaProperty = metaProperty;
                        // Dynamic properties are compared by name, because the source and target
                        // hold separate instances; attached ones are compared as the same shared
                        // instance.
                        if (sourceProperties.Find(sourceMetaProperty => sourceMetaProperty.Name == targetMetaProperty.Name) == null)
                            target.UnregisterDynamic(metaProperty);
                        break;
                    case MetaPropertyKind.Attached:
                        if (!sourceProperties.Contains(metaProperty))
                            target.ClearValue(metaProperty);
                        break;
                    case MetaPropertyKind.Permanent:
                    case MetaPropertyKind.Transient:
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
