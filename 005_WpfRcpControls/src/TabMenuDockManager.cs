using System;
using System.Windows;

namespace WpfRcp.Controls
{
    /// <summary>
    /// Moves the content of managed tabs into windows when they are detached and back when the
    /// window is docked, and reports closing; derived classes decide where tabs live.
    /// </summary>
    public class TabMenuDockManager
    {
        /// <summary>
        /// Where a tab or window docks, for example a region name.
        /// </summary>
        public static readonly DependencyProperty DockProperty = DependencyProperty.RegisterAttached(
            "Dock", typeof(object), typeof(TabMenuDockManager));

        /// <summary>
        /// Zero for a window that is managed when created.
        /// </summary>
        public static readonly DependencyProperty SingletonIndexProperty = DependencyProperty.RegisterAttached(
            "SingletonIndex", typeof(int), typeof(TabMenuDockManager), new PropertyMetadata(0));

        public static object GetDock(DependencyObject target)
        {
            return target.GetValue(DockProperty);
        }

        public static void SetDock(DependencyObject target, object value)
        {
            target.SetValue(DockProperty, value);
        }

        public static int GetSingletonIndex(DependencyObject target)
        {
            return (int)target.GetValue(SingletonIndexProperty);
        }

        public static void SetSingletonIndex(DependencyObject target, int value)
        {
            target.SetValue(SingletonIndexProperty, value);
        }

        /// <summary>
        /// Handles the Detach and Close events of the tab from now on.
        /// </summary>
        public void Manage(TabMenuItem item)
        {
            item.Detach += OnItemDetach;
            item.Close += OnItemClose;
        }

        /// <summary>
        /// Docks the window back and closes it when asked, and reports its closing otherwise.
        /// </summary>
        protected void RegisterWindow(TabMenuItemWindow window)
        {
            window.DockRequested += OnWindowDockRequested;
            window.Closed += OnWindowClosed;
        }

        protected virtual void OnContentDock(TabMenuItemWindow window, TabMenuItem item)
        {
        }

        protected virtual void OnContentUndock(TabMenuItemWindow window, TabMenuItem item)
        {
        }

        protected virtual void OnContentClose(TabMenuItem item, object content)
        {
        }

        protected virtual void OnContentClose(TabMenuItemWindow window, object content)
        {
        }

        private void OnItemDetach(object sender, RoutedEventArgs e)
        {
            var item = (TabMenuItem)sender;
            var content = item.Content;
            item.Content = null;
            var window = new TabMenuItemWindow
                             {
                                 Item = item,
                                 Title = Convert.ToString(item.Header),
                                 Content = content,
                                 Padding = item.DetachedMargin
                             };
            SetSingletonIndex(window, GetSingletonIndex(item));
            OnContentUndock(window, item);
            window.Show();
        }

        private void OnItemClose(object sender, RoutedEventArgs e)
        {
            var item = (TabMenuItem)sender;
            OnContentClose(item, item.Content);
        }

        private void OnWindowDockRequested(object sender, EventArgs e)
        {
            var window = (TabMenuItemWindow)sender;
            window.Closed -= OnWindowClosed;
            var content = window.Content;
            window.Content = null;
            window.Close();
            window.Item.Content = content;
            OnContentDock(window, window.Item);
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            var window = (TabMenuItemWindow)sender;
            OnContentClose(window, window.Content);
        }
    }
}
