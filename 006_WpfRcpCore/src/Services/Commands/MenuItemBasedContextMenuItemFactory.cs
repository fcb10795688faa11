/*
 * Turns a registered menu item into a WPF MenuItem whose header is the item's text. With a command
 * descriptor, it binds the command; if the descriptor has any key gestures, it adds the first one
 * as an input binding on the application's main window and shows that gesture's culture-specific
 * text. Without a descriptor, the item is disabled.
 */
namespace WpfRcp.Core.Services.Commands {
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public class MenuItemBasedContextMenuItemFactory : IContextMenuItemFactory {
        public ItemsControl GetVisualItem(IMenuItem item, IMenuItemGroup menuItemGroup, ICommandDescriptor commandDescriptor) {
            MenuItem visualItem = new MenuItem { Header = item.Text };
            if(commandDescriptor != null) {
                visualItem.Command = commandDescriptor.Command;
                // The text is cleared first, so a command without gestures shows no shortcut.
                visualItem.InputGestureText = string.Empty;
                if(commandDescriptor.KeyGestures.Count > 0) {
                    // Only the first gesture is used; Key S with Control displays as "Ctrl+S"
                    // under an English culture.
                    KeyGesture keyGesture = new KeyGesture(commandDescriptor.KeyGestures[0].Key,
                                                           commandDescriptor.KeyGestures[0].ModifierKey);
                    // Binding on the main window makes the shortcut work while the menu is closed;
                    // Application.Current.MainWindow must be non-null here.
                    Application.Current.MainWindow.InputBindings.Add(new InputBinding(visualItem.Command,
                                                                                      keyGesture));
                    visualItem.InputGestureText = keyGesture.
                        GetDisplayStringForCulture(Thread.CurrentThread.CurrentCulture);
                }
            } else {
                // Without a descriptor the item has no command, so it is shown but cannot be
                // clicked.
                visualItem.IsEnabled = false;
            }
            return visualItem;
        }
    }
}
