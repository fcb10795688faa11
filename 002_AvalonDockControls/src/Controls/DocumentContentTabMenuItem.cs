/*
 * Adapts an AvalonDock document pane so the tab-menu framework can use it as an ITabMenuItem. It
 * mirrors the dockable variant: bubbling Detach and Close routed events, the AvalonDock title as
 * header property, and explicit members forwarding to the element.
 */
using System.Windows;

namespace AvalonDockControls.Controls
{
    public class DocumentContentTabMenuItem
        : AvalonDock.DocumentContent, WpfRcp.Controls.ITabMenuItem
    {
        public event RoutedEventHandler Detach
        {
            add
            {
                this.AddHandler(DetachEvent, value);
            }
            remove
            {
                this.RemoveHandler(DetachEvent, value);
            }
        }

        /// <summary>
        /// Registered with this type as owner, so it is a separate event from the dockable
        /// variant's Detach even though the name is the same.
        /// </summary>
        public static readonly RoutedEvent DetachEvent =
            EventManager.RegisterRoutedEvent("Detach", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DocumentContentTabMenuItem));

        public event RoutedEventHandler Close
        {
            add
            {
                this.AddHandler(CloseEvent, value);
            }
            remove
            {
                this.RemoveHandler(CloseEvent, value);
            }
        }

        public static readonly RoutedEvent CloseEvent =
            EventManager.RegisterRoutedEvent("Close", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DocumentContentTabMenuItem));

        public DependencyProperty HeaderTitleProperty
        {
            get { return AvalonDock.ManagedContent.TitleProperty; }
        }

        #region ITabMenuItem Interface implementation
                
        /// <summary>
        /// Explicit implementation that calls the element's own UpdateLayout.
        /// </summary>
        void WpfRcp.Controls.ITabMenuItem.UpdateLayout()
        {
            UpdateLayout();
        }

        object WpfRcp.Controls.ITabMenuItem.Tag
        {
            get { return Tag; }
            set { Tag = value; }
        }

        #endregion
    }
}
