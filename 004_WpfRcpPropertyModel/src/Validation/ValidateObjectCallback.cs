namespace WpfRcp.PropertyModel.Validation
{
	/// <summary>
	/// Delegate for object validation callback - implementable as lambda or anonymous
	/// functions - to bind validation logic to any <see cref="IValidatable"/> instance.
	/// </summary>
	/// <param name="target">the validation target container</param>
	/// <returns><see cref="ValidationResult"/></returns>
	public delegate ValidationResult ValidateObjectCallback(IPropertyContainer target);
}
