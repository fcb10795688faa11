/*
 * Builds the visual items of a context menu named by a menu tab. The one-argument overload uses
 * the injected factory. The other resolves a factory by name from the injected locator on each
 * call. Both feed a private builder that filters the menu registry, looks up each item's group and
 * optional command descriptor, lets the factory create the control, and stamps it with group and
 * item positions. The controls are returned in a GroupingViewsCollection along with
 * typeof(Separator).
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using System.Windows.Controls;
using WpfRcp.Core.Common;

namespace WpfRcp.Core.Services.Commands {
    /// <summary>
    /// Builds visual items for the items of one menu tab, by its name, from the menu and action
    /// registries and orders them by group and item position.
    /// </summary>
    public class ContextMenuItemProvider: IContextMenuItemProvider {
        private readonly IActionRegistry m_ActionRegistry;
        private readonly IMenuRegistry m_MenuRegistry;
        private readonly IContextMenuItemFactory m_Factory;
        private readonly IServiceLocator m_ServiceLocator;

        public ContextMenuItemProvider(IActionRegistry actionRegistry, IMenuRegistry menuRegistry, IContextMenuItemFactory factory, IServiceLocator serviceLocator) {
            m_ActionRegistry = actionRegistry;
            m_MenuRegistry = menuRegistry;
            m_Factory = factory;
            m_ServiceLocator = serviceLocator;
        }

        public virtual IEnumerable GetVisualItems(string name) {
            return GetVisualItems(name, m_Factory);
        }

        public virtual IEnumerable GetVisualItems(string name, string factoryName) {
            // The factory is resolved from the locator on every call, not cached.
            IContextMenuItemFactory factory = m_ServiceLocator.GetInstance<IContextMenuItemFactory>(factoryName);

            return GetVisualItems(name, factory);
        }

        private IEnumerable GetVisualItems(string name, IContextMenuItemFactory factory) {
            IEnumerable<IMenuItem> menuItems =
                m_MenuRegistry.MenuItems.Where(candidateItem => candidateItem.Group.MenuTab.Name == name).ToList();

            List<ItemsControl> items = new List<ItemsControl>();

            foreach(IMenuItem item in menuItems) {
                ICommandDescriptor commandDescriptor = null;
                string groupName = item.Group.Name;
                // The group is looked up in the registry by name, so its Position comes from the
                // registered group rather than from item.Group.
                IMenuItemGroup group = m_MenuRegistry.MenuItemGroups[groupName];

                // An item with no command, or with an empty command name, gets a null descriptor,
                // and the factory decides how to show it.
                if(item.Command != null && !string.IsNullOrEmpty(item.Command.Name)) {
                    commandDescriptor = m_ActionRegistry.CommandDescriptors[item.Command.Name];
                }

                ItemsControl visualItem = factory.GetVisualItem(item, group, commandDescriptor);
                items.Add(visualItem);
                // Positions are attached after the control is created. For example, a group at
                // Position 2 and an item at Position 0 are stored as group index 2 and index 0.
                GroupingViewsCollection.SetGroupIndex(visualItem, group.Position);
                GroupingViewsCollection.SetIndex(visualItem, item.Position);
            }

            // The collection receives every control, with typeof(Separator) as its second
            // argument.
            return new GroupingViewsCollection(items, typeof(Separator));
        }
    }
}
