namespace WpfRcp.PropertyModel.Validation
{
	/// <summary>
	/// Delegate for value validation callback - implementable as lambda or anonymous
	/// functions - to bind validation logic to any <see cref="IValidatable"/> container.
	/// </summary>
	/// <param name="value">the property value</param>
	/// <param name="e">the <see cref="ValidationArgs"/> associated with a validation request</param>
	/// <returns><see cref="ValidationResult"/></returns>
	public delegate ValidationResult ValidateValueCallback(object value, ValidationArgs e);
}
