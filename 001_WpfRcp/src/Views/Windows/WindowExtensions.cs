using System.Windows;

namespace WpfRcp.Views.Windows
{
    internal static class WindowExtensions
    {
        /// <summary>
        /// Keeps a registered window for its next showing: closing hides it. When the application
        /// shuts down, the window closes for real.
        /// </summary>
        public static void HideOnClose(this Window window)
        {
            window.Closing += (sender, e) =>
            {
                e.Cancel = true;
                window.Hide();
            };
        }
    }
}
