using System;
using System.Collections.Generic;

namespace WpfRcp.PropertyModel.Validation
{
    /// <summary>
    /// The value rules of a <see cref="MetaProperty"/>, run in order by
    /// <see cref="IPropertyContainer.ValidateProperty"/>.
    /// </summary>
    [Serializable]
    public class RuleList : List<IValidationRule>
    {
    }
}
