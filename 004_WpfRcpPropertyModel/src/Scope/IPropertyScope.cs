namespace WpfRcp.PropertyModel.Scope
{
	/// <summary>
	/// Defines a scope for <see cref="IPropertyContainer"/>: a way to extend a <see cref="IPropertyContainer"/> with
	/// 'attached' or 'matching' <see cref="MetaProperty"/>
	/// </summary>
	public interface IPropertyScope
	{
		/// <summary>
		/// Indicates whether this instance allows changes (adding or removing <see cref="MetaProperty"/>(s).
		/// If <code>true</code> - no operations are allowed.
		/// </summary>
		bool IsSealed { get; }

		/// <summary>
		/// Freezes this instance: adding or removing <see cref="MetaProperty"/>(s) is not allowed.
		/// </summary>
		void Seal();

		/// <summary>
		/// Called within an <see cref="IPropertyContainer"/> to get a set of <see cref="MetaProperty"/>(s)
		/// that means to fetch all dynamically created properties
		/// </summary>
		/// <param name="container">the container to act on</param>
		/// <returns>a collection of <see cref="MetaProperty"/>(s)</returns>
		MetaPropertyCollection GetDynamicProperties(IPropertyContainer container);
	}
}
