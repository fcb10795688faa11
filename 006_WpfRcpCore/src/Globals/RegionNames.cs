namespace WpfRcp.Core.Globals
{
    /// <summary>
    /// Names of regions.
    /// </summary>
    public static class RegionNames
    {
        /// <summary>
        /// Main menu's region name.
        /// </summary>
        public const string MainMenuRegion = "MainMenu";

        /// <summary>
        /// Toolbar region's name.
        /// </summary>
        public const string ToolbarRegion = "ToolbarRegion";
        
        /// <summary>
        /// Side panel region's name.
        /// </summary>
        public const string SidePanelRegion = "SidePanelRegion";

        /// <summary>
        /// Document region's name.
        /// </summary>
        public const string DocumentRegion = "DocumentRegion";

        /// <summary>
        /// Bottom region's name.
        /// </summary>
        public const string BottomRegion = "BottomRegion";

        /// <summary>
        /// Region name of region, where module information is to be displayed
        /// </summary>
        public const string ModulesInfoRegion = "ModulesInfoRegion";

        /// <summary>
        /// Region name for about view
        /// </summary>
        public const string AboutRegion = "AboutRegion";

        /// <summary>
        /// Region name for options view
        /// </summary>
        public const string OptionsRegion = "OptionsRegion";

        /// <summary>
        /// Region name for logger view
        /// </summary>
        public const string LogRegion = "LogRegion";
    }
}
