using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Regions;
using WpfRcp.Core.Common;
using WpfRcp.Core.Globals;
using WpfRcp.Core.Services.Commands;

namespace WpfRcp.Services.Commands
{
    /// <summary>
    /// Menu tabs, groups on the tabs and items in the groups, by name and in order of position.
    /// Run builds the main menu from them.
    /// </summary>
    public class MenuRegistry : IMenuRegistry
    {
        private readonly IActionRegistry m_ActionRegistry;
        private readonly IMenuItemFactory m_Factory;
        private readonly IRegionManager m_RegionManager;
        private readonly MenuItemTabCollection m_MenuItemTabs = new MenuItemTabCollection();
        private readonly MenuItemCollection m_MenuItems = new MenuItemCollection();
        private readonly MenuItemGroupCollection m_MenuItemGroups = new MenuItemGroupCollection();

        public MenuRegistry(IActionRegistry actionRegistry, IMenuItemFactory factory, IRegionManager regionManager)
        {
            m_ActionRegistry = actionRegistry;
            m_Factory = factory;
            m_RegionManager = regionManager;
        }

        public IMenuItemTabCollection MenuItemTabs
        {
            get { return m_MenuItemTabs; }
        }

        public IMenuItemCollection MenuItems
        {
            get { return m_MenuItems; }
        }

        public IMenuItemGroupCollection MenuItemGroups
        {
            get { return m_MenuItemGroups; }
        }

        /// <exception cref="System.ArgumentException">the name is taken</exception>
        public IMenuTab RegisterMenuTab(string name)
        {
            var tab = new MenuTab(name);
            m_MenuItemTabs.Add(tab);
            return tab;
        }

        public IMenuItem RegisterMenuItem(string name, string groupName, string commandName)
        {
            return RegisterMenuItem(name, groupName, commandName, null);
        }

        /// <exception cref="System.ArgumentException">the group or the command is not registered, or the name is taken</exception>
        public IMenuItem RegisterMenuItem(string name, string groupName, string commandName, object icon)
        {
            var command = string.IsNullOrEmpty(commandName) ? null : m_ActionRegistry.CommandDescriptors[commandName];
            var item = new RegisteredMenuItem(name, m_MenuItemGroups[groupName], command) { Icon = icon };
            m_MenuItems.Add(item);
            return item;
        }

        /// <exception cref="System.ArgumentException">the tab is not registered, or the name is taken</exception>
        public IMenuItemGroup RegisterMenuItemGroup(string name, string tabName)
        {
            var group = new MenuItemGroup(name, m_MenuItemTabs[tabName]);
            m_MenuItemGroups.Add(group);
            return group;
        }

        /// <summary>
        /// Puts a visual for each tab into the main menu region, holding the visuals of its items
        /// grouped, then announces the visuals once all are set.
        /// </summary>
        public void Run()
        {
            var mainMenu = m_RegionManager.Regions[RegionNames.MainMenuRegion];
            var created = new List<MenuElement>();
            foreach (MenuTab tab in m_MenuItemTabs)
            {
                var itemVisuals = new List<DependencyObject>();
                foreach (var group in m_MenuItemGroups.Where(g => g.MenuTab == tab))
                {
                    foreach (RegisteredMenuItem item in m_MenuItems.Where(i => i.Group == group))
                    {
                        item.Visual = m_Factory.GetVisualItem(item);
                        GroupingViewsCollection.SetGroupIndex(item.Visual, group.Position);
                        GroupingViewsCollection.SetIndex(item.Visual, item.Position);
                        itemVisuals.Add(item.Visual);
                        created.Add(item);
                    }
                }
                tab.Visual = m_Factory.GetVisualTab(tab);
                ((ItemsControl)tab.Visual).ItemsSource = new GroupingViewsCollection(itemVisuals, typeof(Separator));
                GroupingViewsCollection.SetIndex(tab.Visual, tab.Position);
                mainMenu.Add(tab.Visual);
                created.Add(tab);
            }
            m_MenuItemTabs.UpdatePendingItems();
            m_MenuItemGroups.UpdatePendingItems();
            m_MenuItems.UpdatePendingItems();
            foreach (var element in created)
                element.OnVisualCreated();
        }
    }
}
