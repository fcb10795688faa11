using System;

namespace WpfRcp.PropertyModel
{
	/// <summary>
	/// Defines classes of <see cref="MetaProperty"/>
	/// </summary>
    [Serializable]
    public enum MetaPropertyKind
    {
		/// <summary>
		/// Defines a permanent <see cref="MetaProperty"/>
		/// </summary>
        Permanent = 0,
        /// <summary>
        /// Defines a dynamic <see cref="MetaProperty"/>
        /// </summary>
		Dynamic = 1,
		/// <summary>
		/// Defines an attached <see cref="MetaProperty"/>
		/// </summary>
        Attached = 2,
		/// <summary>
		/// Defines a transient <see cref="MetaProperty"/>
		/// </summary>
        Transient = 3
	}
}
