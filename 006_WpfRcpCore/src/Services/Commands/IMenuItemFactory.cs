/*
 * Turns menu items and menu tabs into WPF DependencyObject visuals.
 */
using System.Windows;

namespace WpfRcp.Core.Services.Commands
{
    public interface IMenuItemFactory
    {
        DependencyObject GetVisualItem(IMenuItem item);
        DependencyObject GetVisualTab(IMenuTab tab);
    }
}
