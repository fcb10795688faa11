/*
 * Keeps the tab-menu dock manager's items in step with Prism regions, using each element's dock
 * value as a region name. Docking adds the item to the region named by the window's dock value,
 * activates it there and copies that name onto the item. Undocking copies the name back to the
 * window and removes the item from that region. Both close paths raise ContentClosed with the
 * content cast to FrameworkElement.
 */
namespace WpfRcp.Core.Common {
    using System;
    using Controls;
    using Microsoft.Practices.Composite.Regions;

    public class RegionBasedTabMenuDockManager : TabMenuDockManager {
        private readonly IRegionManager m_RegionManager;

        /// <summary>
        /// Public delegate field; subscribers are invoked directly by the close overrides.
        /// </summary>
        public EventHandler<ContentClosedEventArgs> ContentClosed;

        public RegionBasedTabMenuDockManager(IRegionManager regionManager) {
            m_RegionManager = regionManager;
        }

        protected override void OnContentDock(TabMenuItemWindow window, TabMenuItem item) {
            object dockname = GetDock(window);
            // A dock value that is not a string leaves the item outside every region.
            if (dockname is string) {
                m_RegionManager.Regions[(string)dockname].Add(item);
                m_RegionManager.Regions[(string)dockname].Activate(item);

                // The item keeps the region name, so undock and close can find the region again.
                SetDock(item, dockname);
            }

        }

        protected override void OnContentUndock(TabMenuItemWindow window, TabMenuItem item) {
            // The window takes the name before the item is removed, so a later dock returns it to
            // the same region.
            SetDock(window, GetDock(item));
            m_RegionManager.Regions[(string)GetDock(item)].Remove(item);

            int singletonIndex = GetSingletonIndex(window);
            // The window is passed to RegisterWindow only when GetSingletonIndex returns 0.
            if (singletonIndex == 0) {
                RegisterWindow(window);
            }
        }

        protected override void OnContentClose(TabMenuItem item, object content) {
            // The item's dock value must name an existing region, or the cast or region lookup
            // fails.
            m_RegionManager.Regions[(string)GetDock(item)].Remove(item);
            if (ContentClosed != null) {
                ContentClosed(this, new ContentClosedEventArgs((System.Windows.FrameworkElement)content));
            }
        }

        /// <summary>
        /// No region removal happens here, because undocking already took the item out of its
        /// region.
        /// </summary>
        protected override void OnContentClose(TabMenuItemWindow window, object content) {
            if (ContentClosed != null) {
                ContentClosed(this, new ContentClosedEventArgs((System.Windows.FrameworkElement)content));
            }
        }
    }

    public class ContentClosedEventArgs : EventArgs {
        public ContentClosedEventArgs(System.Windows.FrameworkElement content) {
            Content = content;
        }

        public System.Windows.FrameworkElement Content {
            get;
            private set;
        }
    }
}
