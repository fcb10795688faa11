using System;

namespace WpfRcp.PropertyModel.Validation
{
    /// <summary>
    /// Notice that a set of validation rules has changed.
    /// </summary>
    public class RuleListChangedEventArgs : EventArgs
    {
    }
}
