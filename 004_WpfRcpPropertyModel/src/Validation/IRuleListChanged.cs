using System;

namespace WpfRcp.PropertyModel.Validation
{
	/// <summary>
	/// Defines an eventhandler to notify rule list changes
	/// </summary>
	/// <remarks>
	/// <para>A <see cref="MetaProperty"/> is only able to fire its validation logic, when notified to do so.</para>
	/// <para>A set of <see cref="IValidationRule"/> changes over time, but may also be created at runtime from
	/// other informations. 
	/// </para>
	/// <para>
	///	This event must be fired by any changes to a <see cref="IValidationRule"/> that affects the validity of a value structure.
	///	It is mainly used by the attribute based validation providers.
	/// </para>
	/// </remarks>
	public interface IRuleListChanged
	{
		/// <summary>
		/// eventhandler for rulelist notifications
		/// </summary>
		event EventHandler<RuleListChangedEventArgs> RuleListChanged;
	}
}
