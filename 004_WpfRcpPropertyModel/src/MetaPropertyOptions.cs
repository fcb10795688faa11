using System;

namespace WpfRcp.PropertyModel
{
	/// <summary>
	/// Flags for options concerning a <see cref="MetaProperty"/>
	/// </summary>
    [Flags, Serializable]
    public enum MetaPropertyOptions
    {
		/// <summary>
		/// Flags; values are powers of two so they can be combined.
		/// </summary>
		None = 0,
		NonValidatable = 1,
		Sealed = 2
    }
}
