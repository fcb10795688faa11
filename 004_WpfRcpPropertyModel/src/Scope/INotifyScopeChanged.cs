using System;

namespace WpfRcp.PropertyModel.Scope
{
	/// <summary>
	/// Defines an eventhandler to notify state changes of the associated <see cref="IPropertyContainer"/>
	/// </summary>
	public interface INotifyScopeChanged
	{
		/// <summary>
		/// handler for <see cref="ScopeChangedEventArgs"/> notification events
		/// </summary>
		event EventHandler<ScopeChangedEventArgs> ScopeChanged;
	}
}
