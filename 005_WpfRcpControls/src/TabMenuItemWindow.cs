using System;
using System.Windows;
using System.Windows.Input;

namespace WpfRcp.Controls
{
    /// <summary>
    /// Window that holds the content of a detached TabMenuItem until it is docked back.
    /// </summary>
    public class TabMenuItemWindow : Window
    {
        public static readonly RoutedCommand DockCommand = new RoutedCommand("Dock", typeof(TabMenuItemWindow));

        public TabMenuItemWindow()
        {
            SetResourceReference(StyleProperty, TabMenuItem.DetachedTabMenuItemWindowStyleKey);
            CommandBindings.Add(new CommandBinding(DockCommand, (sender, e) => OnDockRequested()));
        }

        /// <summary>
        /// The tab the content was detached from.
        /// </summary>
        public TabMenuItem Item { get; internal set; }

        public event EventHandler DockRequested;

        protected virtual void OnDockRequested()
        {
            var handler = DockRequested;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
