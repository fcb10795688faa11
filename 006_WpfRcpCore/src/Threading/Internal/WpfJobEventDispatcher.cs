using System;
using System.Windows;
using System.Windows.Threading;

namespace WpfRcp.Core.Threading.Internal
{
	/// <summary>
	/// Job event dispatcher that uses WPF dispatcher
	/// </summary>
	internal class WpfJobEventDispatcher : IJobEventDispatcher
	{
		/// <summary>
		/// One shared instance, because the dispatcher keeps no state of its own.
		/// </summary>
		public static readonly IJobEventDispatcher Default = new WpfJobEventDispatcher();

		/// <summary>
		/// Performs the specified delegate on a wpf dispatcher thread. 
		/// </summary>
		/// <param name="del">The delegate.</param>
		public void Perform(Delegate del, object[] args)
		{
			// if not on WPF dispatcher thread then actually dispatch call
            if (!Application.Current.Dispatcher.CheckAccess())
			{
                // Dispatcher.Invoke takes the first argument on its own and the rest as an array.
                // For args {a, b, c}, the call gets a and {b, c}. With exactly one argument, only
                // a is passed. With null or empty args, the delegate is invoked with no arguments.
                if (args != null && args.Length > 0)
                {
                    if (args.Length > 1)
                    {
                        object[] remainingArgs = new object[args.Length - 1];
                        for (int i = 1; i < args.Length; i++)
                        {
                            remainingArgs[i - 1] = args[i];
                        }

                        // otherwise dispatch via dispatcher
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, del, args[0], remainingArgs);
                    }
                    else
                    {
                        // otherwise dispatch via dispatcher
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, del, args[0]);
                    }
                }
                else
                {
                    // otherwise dispatch via dispatcher
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, del);
                }
				
			}
			else
			{
				// otherwise maintain current thread
				del.DynamicInvoke(args);
			}
		}
	}
}
