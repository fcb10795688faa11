namespace WpfRcp.Core.Common.Workbench
{
    /// <summary>
    /// Defines the window docking layout.
    /// </summary>
    public enum DockStyle
    {
        /// <summary>
        /// View is docked to the left panel of the main window.
        /// </summary>
        LeftPanel,

        /// <summary>
        /// View is docked to the tob panel of the main window.
        /// </summary>
        TopPanel,
            
        /// <summary>
        /// View is docked to the right panel of the main window.
        /// </summary>
        RightPanel,
            
        /// <summary>
        /// View is docked to the bottom panel of the main window.
        /// </summary>
        BottomPanel,

        /// <summary>
        /// View is floating, when added.
        /// </summary>
        Floating,
    }
}
