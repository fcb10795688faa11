using WpfRcp.Controls;

namespace WpfRcp.Core.Views
{
    /// <summary>
    /// Main shell view. IsFullScreen can only be set, so the current state cannot be read back
    /// through this interface.
    /// </summary>
    public interface IShell : IView
    {
        /// <summary>
        /// Sets the shell of his project, if shell is full screen or not.
        /// </summary>
        /// <value><c>True</c>, if the project sets the shell to full screen; otherwise, <c>false</c>.</value>
        /// <remarks>
        /// When <c>true</c>, shell will hide the window frame and set <c>WindowState</c> to <seealso cref="System.Windows.WindowState.Maximized"/>
        /// and <c>WindowStyle</c> to <seealso cref="System.Windows.WindowStyle.None"/>.
        /// When set to <c>false</c> the exact opposite happens.
        /// Note: This will not save the initial state of the window.
        /// </remarks>
        bool IsFullScreen { set; }

        /// <summary>
        /// Returns the tab menu item for a region, named as in RegionNames.
        /// </summary>
        ITabMenuItem GetTabMenuItemInstance(string regionName);

        /// <summary>
        /// Same names as WPF's window size, so a window satisfies these without extra code.
        /// </summary>
        double Width { get; set; }
        double Height { get; set; }
        
    }
}
