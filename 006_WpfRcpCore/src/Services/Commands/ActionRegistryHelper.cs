/*
 * Attached properties that fill a ContextMenu from the registered menu items. Setting ContextMenu
 * to a name subscribes the menu to its Loaded event. On each Loaded, the menu reads its name,
 * ProviderName and FactoryName and resolves an IContextMenuItemProvider from the service locator:
 * the named registration if ProviderName is set, otherwise the default one. The menu's ItemsSource
 * is then replaced with the items that provider builds for the name and factory name. Because
 * ProviderName and FactoryName are read only when the menu loads, they can be set before or after
 * ContextMenu.
 */
namespace WpfRcp.Core.Services.Commands {
    using System.Windows;
    using System.Windows.Controls;
    using CommonServiceLocator;

    public static class ActionRegistryHelper {
        /// <summary>
        /// The change callback casts its target to ContextMenu, so setting this on any other
        /// element throws.
        /// </summary>
        public static readonly DependencyProperty ContextMenuProperty =
            DependencyProperty.RegisterAttached("ContextMenu", typeof (string), typeof (ActionRegistryHelper),
                                                new UIPropertyMetadata(null, OnContextMenuChanged));

        /// <summary>
        /// The attached dependency property to mark the name of the factory which creates concrete <see cref="ItemsControl"/>s from <see cref="IMenuItem"/>s.
        /// </summary>
        public static readonly DependencyProperty FactoryNameProperty =
            DependencyProperty.RegisterAttached("FactoryName", typeof (string), typeof (ActionRegistryHelper),
                                                new UIPropertyMetadata(null));

        /// <summary>
        /// A null or empty value selects the provider's default registration.
        /// </summary>
        public static readonly DependencyProperty ProviderNameProperty =
            DependencyProperty.RegisterAttached("ProviderName", typeof (string), typeof (ActionRegistryHelper),
                                                new UIPropertyMetadata(null));


        public static string GetContextMenu(ContextMenu obj) {
            return (string) obj.GetValue(ContextMenuProperty);
        }

        public static void SetContextMenu(ContextMenu obj, string value) {
            obj.SetValue(ContextMenuProperty, value);
        }

        private static void OnContextMenuChanged(DependencyObject d,
                                                 DependencyPropertyChangedEventArgs args) {
            // Unsubscribing first means that changing one non-null name to another leaves a single
            // Loaded handler.
            if(args.OldValue != null) {
                ContextMenu contextMenu = (ContextMenu) d;
                contextMenu.Loaded -= OnContextMenuLoaded;
            }
            // Clearing the name only removes the handler; the ItemsSource from the last load stays
            // in place.
            if(args.NewValue != null) {
                ContextMenu contextMenu = (ContextMenu) d;
                contextMenu.Loaded += OnContextMenuLoaded;
            }
        }

        private static void OnContextMenuLoaded(object sender, RoutedEventArgs e) {
            ContextMenu contextMenu = (ContextMenu) sender;

            string name = GetContextMenu(contextMenu);
            string providerName = GetProviderName(contextMenu);
            // A null FactoryName is passed to the provider as is.
            string factoryName = GetFactoryName(contextMenu);

            IContextMenuItemProvider provider = string.IsNullOrEmpty(providerName)
                                                    ? ServiceLocator.Current.
                                                          GetInstance<IContextMenuItemProvider>()
                                                    : ServiceLocator.Current.
                                                          GetInstance<IContextMenuItemProvider>(providerName);

            // The provider is resolved and the item list rebuilt on every Loaded event, not cached
            // on the menu.
            contextMenu.ItemsSource = provider.GetVisualItems(name, factoryName);
        }

        public static string GetFactoryName(DependencyObject obj) {
            return (string) obj.GetValue(FactoryNameProperty);
        }

        public static void SetFactoryName(DependencyObject obj, string value) {
            obj.SetValue(FactoryNameProperty, value);
        }

        public static string GetProviderName(DependencyObject obj) {
            return (string) obj.GetValue(ProviderNameProperty);
        }

        public static void SetProviderName(DependencyObject obj, string value) {
            obj.SetValue(ProviderNameProperty, value);
        }
    }
}
