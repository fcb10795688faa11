/*
 * Extends the WPF tab control so that every tab is a TabMenuItem, and so that tabs can be closed
 * through three routed commands: the selected tab, all tabs, or all tabs but the selected one. The
 * constructor binds each command to a pair of handlers, one that executes it and one that decides
 * whether it can run. Every handler maps Items entries to their tabs through ContainerOf, so plain
 * data items and items that are already TabMenuItems are handled alike. Entries with no generated
 * tab are either skipped or leave a command disabled. The control also re-raises changes of its
 * Visibility as a bubbling VisibilityChanged routed event, and it exposes CornerRadius and
 * IsSortable as dependency properties.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace WpfRcp.Controls
{
    public class TabMenu : TabControl
    {
        /// <summary>
        /// Bound in the constructor to ExecuteCloseCommand and CanExecuteCloseCommand, and it acts
        /// on the selected item's tab.
        /// </summary>
        public static readonly RoutedUICommand CloseCommand =
            new RoutedUICommand("Close", "TabMenu.Items.Close",
                                typeof(TabMenu));

        public static readonly RoutedUICommand CloseAllCommand =
            new RoutedUICommand("Close All", "TabMenu.Items.CloseAll",
                                typeof(TabMenu));

        public static readonly RoutedUICommand CloseAllButThisCommand =
            new RoutedUICommand("Close All But This",
                                "TabMenu.Items.CloseAllButThis",
                                typeof(TabMenu));

        /// <summary>
        /// Defaults to square corners, which is a radius of 0 on each corner.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.Register("CornerRadius", typeof(CornerRadius),
                                        typeof(TabMenu),
                                        new PropertyMetadata(
                                            new CornerRadius(0)));
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public static readonly DependencyProperty IsSortableProperty =
            DependencyProperty.Register("IsSortable", typeof(bool),
                                        typeof(TabMenu),
                                        new UIPropertyMetadata(true));

        /// <summary>
        /// Bubbles, so handlers on ancestors of the TabMenu receive it as well.
        /// </summary>
        public static RoutedEvent VisibilityChangedEvent =
            EventManager.RegisterRoutedEvent("VisibilityChanged",
                                             RoutingStrategy.Bubble,
                                             typeof(
                                                 VisibilityChangedRoutedEventHandler
                                                 ), typeof(TabMenu));

        static TabMenu()
        {
            // Makes WPF look up the theme style keyed by the TabMenu type instead of the one for
            // TabControl.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TabMenu),
                                                     new FrameworkPropertyMetadata(
                                                         typeof(TabMenu)));
            // Adds a change callback to the inherited Visibility property for TabMenu only, so
            // that each change of it raises VisibilityChanged.
            VisibilityProperty.OverrideMetadata(typeof(TabMenu),
                                                new PropertyMetadata(
                                                    OnVisibilityChanged));
        }

        public TabMenu()
        {
            // These are instance bindings, so the commands are handled when they are raised on the
            // TabMenu or on any element inside it.
            CommandBindings.Add(new CommandBinding(CloseCommand,
                                                   ExecuteCloseCommand,
                                                   CanExecuteCloseCommand));

            CommandBindings.Add(new CommandBinding(CloseAllCommand,
                                                   ExecuteCloseAllCommand,
                                                   CanExecuteCloseAllCommand));

            CommandBindings.Add(new CommandBinding(CloseAllButThisCommand,
                                                   ExecuteCloseAllButThisCommand,
                                                   CanExecuteCloseAllButThisCommand));
        }

        public event VisibilityChangedRoutedEventHandler VisibilityChanged
        {
            add { AddHandler(VisibilityChangedEvent, value); }
            remove { RemoveHandler(VisibilityChangedEvent, value); }
        }

        protected virtual void OnVisibilityChanged(
            VisibilityChangedRoutedEventArgs e)
        {
            // Stamps the args with the routed event before raising them, since args built in the
            // static callback carry only the new Visibility.
            e.RoutedEvent = VisibilityChangedEvent;
            RaiseEvent(e);
        }

        private static void OnVisibilityChanged(DependencyObject d,
                                                DependencyPropertyChangedEventArgs
                                                    e)
        {
            // The cast holds because the metadata override registers this callback only for
            // TabMenu and its subclasses.
            var tabMenu = (TabMenu) d;
            tabMenu.OnVisibilityChanged(
                new VisibilityChangedRoutedEventArgs((Visibility) e.NewValue));
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius) GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public bool IsSortable
        {
            get { return (bool) GetValue(IsSortableProperty); }
            set { SetValue(IsSortableProperty, value); }
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // Items that are already TabMenuItem instances serve as their own tab; any other item
            // gets a new TabMenuItem from GetContainerForItemOverride.
            return item is TabMenuItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TabMenuItem();
        }

        /// <summary>
        /// The tab of an item: the item itself, or the TabMenuItem generated for it (null while
        /// none is).
        /// </summary>
        private TabMenuItem ContainerOf(object item)
        {
            return item as TabMenuItem ?? ItemContainerGenerator.ContainerFromItem(item) as TabMenuItem;
        }

        private void ExecuteCloseAllCommand(object sender,
                                            ExecutedRoutedEventArgs e)
        {
            // Tabs are gathered first and closed afterwards, so any change to Items made by
            // closing happens after the enumeration has ended; changing a collection while
            // enumerating it throws.
            var items = new List<TabMenuItem>();
            // Plain data items are closed through the tabs generated for them.
            foreach (object item in Items)
            {
                var tab = ContainerOf(item);
                if (tab != null)
                    items.Add(tab);
            }

            foreach (TabMenuItem item in items)
            {
                item.CloseTabMenuItem();
            }
        }

        private void CanExecuteCloseAllCommand(object sender,
                                               CanExecuteRoutedEventArgs e)
        {
            // Starts disabled, so an empty Items collection, or one whose tabs are all uncloseable
            // or not yet generated, leaves the command off; the first closeable tab enables it and
            // ends the scan.
            e.CanExecute = false;
            foreach (object item in Items)
            {
                var tab = ContainerOf(item);
                if (tab != null && tab.IsCloseable)
                {
                    e.CanExecute = true;
                    break;
                }
            }
        }

        private void ExecuteCloseAllButThisCommand(object sender,
                                                   ExecutedRoutedEventArgs e)
        {
            var items = new List<TabMenuItem>();
            foreach (object item in Items)
            {
                var tab = ContainerOf(item);
                // SelectedItem is compared by reference with each entry. For example, with Items
                // A, B and C and B selected, the tabs of A and C are gathered; with nothing
                // selected, every generated tab is gathered.
                if (SelectedItem != item && tab != null)
                {
                    items.Add(tab);
                }
            }

            // Closing happens after the scan of Items for the same reason as in
            // ExecuteCloseAllCommand.
            foreach (TabMenuItem tabMenuItem in items)
            {
                tabMenuItem.CloseTabMenuItem();
            }
        }

        private void CanExecuteCloseAllButThisCommand(object sender,
                                                      CanExecuteRoutedEventArgs
                                                          e)
        {
            // Uses the same test as Close All: the command is enabled by any closeable tab, the
            // selected one included.
            e.CanExecute = false;
            foreach (object item in Items)
            {
                var tab = ContainerOf(item);
                if (tab != null && tab.IsCloseable)
                {
                    e.CanExecute = true;
                    break;
                }
            }
        }

        private void ExecuteCloseCommand(object sender,
                                         ExecutedRoutedEventArgs e)
        {
            // Relies on the selection having a tab, which CanExecuteCloseCommand requires before
            // it enables the command.
            var selTabMenuItem = ContainerOf(SelectedItem);
            selTabMenuItem.CloseTabMenuItem();
        }

        private void CanExecuteCloseCommand(object sender,
                                            CanExecuteRoutedEventArgs e)
        {
            // The tab is null when nothing is selected, which disables the command instead of
            // throwing.
            var selTabMenuItem = ContainerOf(SelectedItem);
            e.CanExecute = selTabMenuItem != null && selTabMenuItem.IsCloseable;
        }
    }
}
