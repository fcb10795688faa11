namespace WpfRcp.PropertyModel.Validation
{
	/// <summary>
	/// Defines if a validation provider object enforced validation constraints. 
	/// </summary>
    public interface IValidatable
    {
		/// <summary>
		/// Indicates whether the underlying instance meets validation constraints or not.
		/// </summary>
        bool IsValid { get; }
    }
}
