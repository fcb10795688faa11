/*
 * Adapts an AvalonDock dockable pane so the tab-menu framework can use it as an ITabMenuItem. It
 * registers bubbling Detach and Close routed events and reports the AvalonDock title property as
 * its header property. It forwards the interface's layout and tag members to the element's own.
 */
using System.Windows;

namespace AvalonDockControls.Controls
{
    public class DockableContentTabMenuItem
        : AvalonDock.DockableContent, WpfRcp.Controls.ITabMenuItem
    {
        /// <summary>
        /// Handlers go into the element's routed-event store, so they also receive a Detach raised
        /// by a descendant as it bubbles up through this pane.
        /// </summary>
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

        public static readonly RoutedEvent DetachEvent =
            EventManager.RegisterRoutedEvent("Detach", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DockableContentTabMenuItem));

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
            EventManager.RegisterRoutedEvent("Close", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DockableContentTabMenuItem));

        /// <summary>
        /// Returns AvalonDock's shared title property rather than declaring a new one, so header
        /// bindings target the pane's dock title.
        /// </summary>
        public DependencyProperty HeaderTitleProperty
        {
            get { return AvalonDock.ManagedContent.TitleProperty; }
        }

        #region ITabMenuItem Interface implementation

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
