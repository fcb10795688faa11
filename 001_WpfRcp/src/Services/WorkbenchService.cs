/*
 * Tracks which workbench items are shown and which tab holds each one. Show gets a tab from the
 * shell and fills it with the item's name and visual. It records the region name on the tab, adds
 * and activates the tab in the region, then records the item. Hide reverses this, using the
 * recorded region name. When the dock manager reports closed content, matching items are dropped
 * from the records without touching any region.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Regions;
using WpfRcp.Controls;
using WpfRcp.Core.Common;
using WpfRcp.Core.Common.Workbench;
using WpfRcp.Core.Globals;
using WpfRcp.Core.Services;
using WpfRcp.Core.Views;

namespace WpfRcp.Services
{
    /// <summary>
    /// Shows workbench items in the shell: each visual goes into the tab that the shell gives for
    /// the item's region, and the tab into the region. Documents go to the document region, views
    /// docked left or right to the side panel, views docked at the bottom to the bottom region,
    /// whose tabs can be detached.
    /// </summary>
    public class WorkbenchService : IWorkbenchService
    {
        private readonly IShell m_Shell;
        private readonly IRegionManager m_RegionManager;
        private readonly RegionBasedTabMenuDockManager m_DockManager;
        private readonly List<WorkbenchItem> m_Items = new List<WorkbenchItem>();
        private readonly Dictionary<WorkbenchItem, ITabMenuItem> m_Tabs = new Dictionary<WorkbenchItem, ITabMenuItem>();

        public WorkbenchService(IShell shell, IRegionManager regionManager, RegionBasedTabMenuDockManager dockManager)
        {
            m_Shell = shell;
            m_RegionManager = regionManager;
            m_DockManager = dockManager;
            // Matching is by reference to the visual. The list is copied because Forget changes
            // m_Items during the loop.
            m_DockManager.ContentClosed += (sender, e) =>
            {
                foreach (var item in m_Items.Where(i => ReferenceEquals(i.Visual, e.Content)).ToList())
                    Forget(item);
            };
        }

        public IList<WorkbenchItem> WorkbenchItems
        {
            // A read-only wrapper over the live list, so callers see later adds and removals but
            // cannot make any.
            get { return m_Items.AsReadOnly(); }
        }

        public DocumentItem ActiveDocument
        {
            // This is the most recently added document still shown, not the one that has focus.
            get { return m_Items.OfType<DocumentItem>().LastOrDefault(); }
        }

        public void Add(DocumentItem workbenchItem)
        {
            Show(workbenchItem, RegionNames.DocumentRegion);
        }

        public void Add(ViewItem viewItem)
        {
            // Without a style, views go to the right panel. Left and right both end in the side
            // panel region, so the choice between them is not kept.
            Add(viewItem, DockStyle.RightPanel);
        }

        /// <exception cref="NotSupportedException">the shell has no region for the style</exception>
        public void Add(ViewItem viewItem, DockStyle style)
        {
            switch (style)
            {
                case DockStyle.LeftPanel:
                case DockStyle.RightPanel:
                    Show(viewItem, RegionNames.SidePanelRegion);
                    break;
                case DockStyle.BottomPanel:
                    Show(viewItem, RegionNames.BottomRegion);
                    break;
                default:
                    throw new NotSupportedException("The shell has no region for " + style + ".");
            }
        }

        public void AddGroup(DockStyle style, ViewItem viewItem, params ViewItem[] viewItems)
        {
            // Views are added in the order given, first one first. An unsupported style throws on
            // the first view, before any of them is shown.
            Add(viewItem, style);
            foreach (var item in viewItems)
                Add(item, style);
        }

        public void Remove(DocumentItem workbenchItem)
        {
            Hide(workbenchItem);
        }

        public void Remove(ViewItem viewItem)
        {
            Hide(viewItem);
        }

        public void RemoveDocuments()
        {
            // Copied first because Hide removes from m_Items.
            foreach (var document in m_Items.OfType<DocumentItem>().ToList())
                Hide(document);
        }

        private void Show(WorkbenchItem item, string regionName)
        {
            var tab = m_Shell.GetTabMenuItemInstance(regionName);
            // The shell's tab must be a ContentControl, or the cast throws.
            var element = (ContentControl)tab;
            element.SetValue(tab.HeaderTitleProperty, item.Name);
            element.Content = item.Visual;
            tab.Tag = item;
            // Hide later reads this stored region name to find the region.
            TabMenuDockManager.SetDock(element, regionName);
            var tabMenuItem = tab as TabMenuItem;
            // Only TabMenuItem tabs are handed to the dock manager, so only they can report closed
            // content back.
            if (tabMenuItem != null)
                m_DockManager.Manage(tabMenuItem);

            var region = m_RegionManager.Regions[regionName];
            region.Add(tab);
            region.Activate(tab);
            m_Items.Add(item);
            // Each item maps to one tab, so adding an item that is already shown throws from the
            // dictionary.
            m_Tabs.Add(item, tab);
        }

        private void Hide(WorkbenchItem item)
        {
            ITabMenuItem tab;
            // Items that are not shown, or were already forgotten, are ignored.
            if (!m_Tabs.TryGetValue(item, out tab))
                return;
            var region = m_RegionManager.Regions[(string)TabMenuDockManager.GetDock((DependencyObject)tab)];
            // The tab may already have left the region, so it is removed only if still there. The
            // item is forgotten either way.
            if (region.Views.Contains(tab))
                region.Remove(tab);
            Forget(item);
        }

        private void Forget(WorkbenchItem item)
        {
            m_Items.Remove(item);
            m_Tabs.Remove(item);
        }
    }
}
