using System;

namespace WpfRcp.PropertyModel.Scope
{
    /// <summary>
    /// Tells the containers of a scope which property it gained or lost, and for which type.
    /// </summary>
    public class ScopeChangedEventArgs : EventArgs
    {
        public ScopeChangedEventArgs(MetaProperty newProperty, MetaProperty oldProperty, Type registrationType)
        {
            NewProperty = newProperty;
            OldProperty = oldProperty;
            RegistrationType = registrationType;
        }

        public MetaProperty NewProperty { get; private set; }

        public MetaProperty OldProperty { get; private set; }

        public Type RegistrationType { get; private set; }
    }
}
