using System.Windows;
using WpfRcp.Core.Services.Commands;

namespace WpfRcp.Services.Commands
{
    /// <summary>
    /// Builds menu items: a tab is a top-level item, an item is built as the context menus build
    /// theirs, with its command and first key gesture, plus its icon and description.
    /// </summary>
    public class MenuItemBasedMenuItemFactory : IMenuItemFactory
    {
        private readonly MenuItemBasedContextMenuItemFactory m_ItemFactory = new MenuItemBasedContextMenuItemFactory();

        public DependencyObject GetVisualItem(IMenuItem item)
        {
            var visual = (System.Windows.Controls.MenuItem)m_ItemFactory.GetVisualItem(item, item.Group, item.Command);
            visual.Icon = item.Icon;
            visual.ToolTip = item.Description;
            return visual;
        }

        public DependencyObject GetVisualTab(IMenuTab tab)
        {
            return new System.Windows.Controls.MenuItem { Header = tab.Text, Icon = tab.Icon, ToolTip = tab.Description };
        }
    }
}
