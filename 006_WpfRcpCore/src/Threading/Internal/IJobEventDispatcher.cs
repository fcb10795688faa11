using System;

namespace WpfRcp.Core.Threading.Internal
{
	/// <summary>
	/// Job event dispatchers are intended for correct running of the job event handlers - ie. handlers must run on the
	/// thread which is managing dispatching (for windows based stuff)
	/// </summary>
	internal interface IJobEventDispatcher
	{
		/// <summary>
		/// Performs the specified delegate.
		/// </summary>
		/// <param name="del">The delegate.</param>
		void Perform(Delegate del, params object[] args);
	}
}
