namespace WpfRcp.PropertyModel.Validation
{
	/// <summary>
	/// Defines a validation rule for <see cref="IPropertyContainer"/> state
	/// </summary>
    public interface IObjectValidationRule
    {
		/// <summary>
		/// Called by the framework to validate an object
		/// </summary>
		/// <param name="target">the target container</param>
		/// <returns><see cref="ValidationResult"/></returns>
        ValidationResult Validate(IPropertyContainer target);
    }
}
