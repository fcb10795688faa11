/*
 * Registers menu tabs, groups and items, and keeps each kind in its own observable collection,
 * where it can be found by name.
 */
namespace WpfRcp.Core.Services.Commands
{
    public interface IMenuRegistry
    {
        IMenuItemTabCollection MenuItemTabs { get; }
        IMenuItemCollection MenuItems { get; }
        IMenuItemGroupCollection MenuItemGroups { get; }

        IMenuTab RegisterMenuTab(string name);
        /// <summary>
        /// An item refers to its group and its command by name strings, not by object.
        /// </summary>
        IMenuItem RegisterMenuItem(string name, string groupName, string commandName);
        IMenuItem RegisterMenuItem(string name, string groupName, string commandName, object icon);
        IMenuItemGroup RegisterMenuItemGroup(string name, string tabName);

        void Run();
    }
}
