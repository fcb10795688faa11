using System.Collections.Generic;

namespace WpfRcp.PropertyModel.Validation
{
	/// <summary>
	/// Defines object level validation for <see cref="IPropertyContainer"/>(s). 
	/// </summary>
    public interface IObjectRuleList:IEnumerable<IObjectValidationRule>
    {
		/// <summary>
		/// Adds a <see cref="IObjectValidationRule"/> to this instance
		/// </summary>
		/// <param name="rule">the object rule</param>
        void Add(IObjectValidationRule rule);

		/// <summary>
		/// Adds a <see cref="ValidateObjectCallback"/> that wraps an anonymous method that validates the underlying
		/// <see cref="IPropertyContainer"/> of an <see cref="IObjectRuleList"/>
		/// </summary>
		/// <param name="callback">the callback</param>
        void Add(ValidateObjectCallback callback);
    }
}
