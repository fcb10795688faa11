using System;

namespace WpfRcp.PropertyModel.Validation
{
    /// <summary>
    /// What a value rule is validating: the container and the property.
    /// </summary>
    public class ValidationArgs : EventArgs
    {
        public ValidationArgs(IPropertyContainer container, MetaProperty metaProperty)
        {
            Container = container;
            MetaProperty = metaProperty;
        }

        public IPropertyContainer Container { get; private set; }

        public MetaProperty MetaProperty { get; private set; }
    }
}
