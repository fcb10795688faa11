namespace WpfRcp.PropertyModel.Validation
{
	/// <summary>
	/// Defines a validation rule for property state
	/// </summary>
    public interface IValidationRule
    {
		/// <summary>
		/// Called by the framework to validate any property instance
		/// </summary>
		/// <param name="value">the value</param>
		/// <param name="e">associated <see cref="ValidationArgs"/></param>
		/// <returns>a <see cref="ValidationResult"/> instance</returns>
        ValidationResult Validate(object value, ValidationArgs e);
    }
}
