/*
 * Top-level shell window that hosts docking regions inside a ChromeWindow. Construction picks a
 * borderless fallback style when glass is unavailable, then places the supplied menu control in
 * the header panel. Showing or hiding the bottom tab menu resizes the grid rows and remembers the
 * user's height. IView and IShell members forward to the base window, and region names map to the
 * tab item type each region uses.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WpfRcp.Controls;
using WpfRcp.Core.Globals;
using WpfRcp.Core.Views;
using WpfRcp.Core.Views.Presenters;
using WpfRcp.Helpers;

namespace AvalonDockControls.Views
{
    public partial class AvalonDockShell : ChromeWindow, IShell
    {
        #region Sizes

        public static readonly GridLength SplitterSize = new GridLength(3);
        public static readonly GridLength RightMenuDefaultWidth = new GridLength(364);
        public static readonly GridLength BottomMenuDefaultHeight = new GridLength(200);

        public const double VisualizationMenuMinWidth = 200;
        public const double VisualizationMenuMinHeight = 200;

        public const double RightMenuMinWidth = 250;

        public const double BottomMenuMinHeight = 25;

        #endregion

        #region Private Fields

        private GridLength m_PreviousRightMenuWidth = RightMenuDefaultWidth;
        /// <summary>
        /// Holds the bottom row height while the row is hidden; it starts at the default, so the
        /// first show uses 200.
        /// </summary>
        private GridLength m_PreviousBottomMenuHeight = BottomMenuDefaultHeight;

        #endregion

        #region Constructors

        public AvalonDockShell(IMenuControl control)
        {
            InitializeComponent();

            // When the OS major version is below 6 or glass is off, the window drops its caption
            // and system frame, cannot be resized, and draws its own 1-pixel border.
            if (System.Environment.OSVersion.Version.Major < 6
                || !GlassHelper.IsGlassEnabled)
            {
                ChromeWindowStyle = ChromeWindowStyle.NoCaption;
                ResizeMode = System.Windows.ResizeMode.NoResize;
                WindowStyle = System.Windows.WindowStyle.None;
                AllowsTransparency = true;
                BorderThickness = new Thickness(1);
            }
            // The menu control has to be a UIElement to go into the header panel.
            m_HeaderPanel.Children.Add(control as System.Windows.UIElement);
        }

        /// <summary>
        /// Showing restores the saved height with a minimum of 25. Hiding collapses the splitter
        /// row to zero and the bottom row to Auto with no minimum. Example: the user drags the row
        /// to 300 and hides the menu, and on the next show the row returns to 300.
        /// </summary>
        void OnBottomTabMenuVisibilityChanged(object sender, VisibilityChangedRoutedEventArgs e)
        {
            if (e.Visibility == System.Windows.Visibility.Visible)
            {
                m_SplitterRow.Height = SplitterSize;
                m_BottomTabMenuRow.Height = m_PreviousBottomMenuHeight;
                m_BottomTabMenuRow.MinHeight = BottomMenuMinHeight;
                m_VerticalGridSplitter.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // This has to be saved before Height is overwritten below, or the next show would
                // restore Auto instead of the user's height.
                m_PreviousBottomMenuHeight = m_BottomTabMenuRow.Height;

                m_SplitterRow.Height = new GridLength(0);
                m_BottomTabMenuRow.Height = GridLength.Auto;
                m_BottomTabMenuRow.MinHeight = 0;
                m_VerticalGridSplitter.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        #endregion

        #region IView Members

        /// <summary>
        /// Each IView member passes straight through to the corresponding base window member.
        /// </summary>
        bool IView.IsMaximized
        {
            get { return base.IsMaximized; }
            set { base.IsMaximized = value; }
        }

        double IView.Top
        {
            get { return base.Top; }
            set { base.Top = value; }
        }

        double IView.Left
        {
            get { return base.Left; }
            set { base.Left = value; }
        }

        /// <summary>
        /// Adds to the window's own Closed event, so subscribing through IView or directly uses the
        /// same handler list.
        /// </summary>
        event System.EventHandler IView.Closed
        {
            add
            {
                this.Closed += value;
            }
            remove
            {
                this.Closed -= value;
            }
        }

        event CancelEventHandler IView.Closing
        {
            add
            {
                this.Closing += value;
            }
            remove
            {
                this.Closing -= value;
            }
        }

        void IView.Show()
        {
            base.Show();
        }

        bool? IView.ShowDialog()
        {
            return base.ShowDialog();
        }

        void IView.Close()
        {
            base.Close();
        }
        #endregion

        #region IShell Members

        /// <summary>
        /// Write-only, so full-screen state cannot be read back through IShell.
        /// </summary>
        bool IShell.IsFullScreen
        {
            set
            {
                base.IsFullScreen = value;
            }
        }
        /// <summary>
        /// Write-only; the model becomes the DataContext, so the window's bindings resolve against
        /// it.
        /// </summary>
        public IShellPresentationModel PresentationModel
        {
            set
            {
                this.DataContext = value;
            }
        }

        /// <summary>
        /// Every assignment throws, because the shell view accepts no owner.
        /// </summary>
        public object ViewOwner
        {
            set
            {
                throw new System.ApplicationException("Cannot assign owner to the shell view.");
            }
        }

        #endregion

        #region ITabMenuItemInstanceProvider Members

        /// <summary>
        /// Documents get AvalonDock document content, the side panel gets dockable content, and the
        /// bottom region gets a detachable TabMenuItem with a 3-pixel detached margin. Any other
        /// name returns null, which callers must handle.
        /// </summary>
        public ITabMenuItem GetTabMenuItemInstance(string regionName)
        {
            switch (regionName)
            {
                case RegionNames.DocumentRegion:
                    return new Controls.DocumentContentTabMenuItem();
                case RegionNames.SidePanelRegion:
                    return new Controls.DockableContentTabMenuItem();
                case RegionNames.BottomRegion:
                    var bottomRegionTab = new TabMenuItem();
                    bottomRegionTab.IsDetachable = true;
                    bottomRegionTab.DetachedMargin = new Thickness(3);

                    return bottomRegionTab;
                default:
                    return null;
            }
        }
        #endregion
    }
}
