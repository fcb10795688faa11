using System;
using System.Globalization;
using System.Threading;

namespace WpfRcp.Core.Common.Localization
{
    /// <summary>
    /// The culture of the user interface, with a notice when it changes.
    /// </summary>
    public static class CultureManager
    {
        private static CultureInfo s_UICulture;

        public static event EventHandler UICultureChanged;

        /// <summary>
        /// Until set, the UI culture of the calling thread. Setting it also sets the calling
        /// thread's UI culture.
        /// </summary>
        public static CultureInfo UICulture
        {
            get { return s_UICulture ?? Thread.CurrentThread.CurrentUICulture; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                s_UICulture = value;
                Thread.CurrentThread.CurrentUICulture = value;
                var handler = UICultureChanged;
                if (handler != null)
                    handler(null, EventArgs.Empty);
            }
        }
    }
}
