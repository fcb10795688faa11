/*
 * Builds a WPF ItemsControl for a context menu entry from its menu item, group and command
 * descriptor.
 */
namespace WpfRcp.Core.Services.Commands
{
    public interface IContextMenuItemFactory
    {
        System.Windows.Controls.ItemsControl GetVisualItem(IMenuItem menuItem, IMenuItemGroup menuItemGroup, ICommandDescriptor commandDescriptor);
    }
}
