// Stand-in for AvalonDock 1.x: plain WPF controls with the names and members this project's
// shell uses. Panes are tab controls and contents are their tabs; there is no docking, floating
// or auto-hiding.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace AvalonDock
{
    /// <summary>
    /// Hosts the pane layout.
    /// </summary>
    public class DockingManager : ContentControl
    {
    }

    /// <summary>
    /// Lays out panes in a row or a column, sharing the space equally among them, so a wide pane
    /// cannot push the others out of sight.
    /// </summary>
    public class ResizingPanel : UniformGrid
    {
        public Orientation Orientation
        {
            get { return Rows == 1 ? Orientation.Horizontal : Orientation.Vertical; }

            set
            {
                Rows = value == Orientation.Horizontal ? 1 : 0;
                Columns = value == Orientation.Horizontal ? 0 : 1;
            }
        }
    }

    /// <summary>
    /// Holds the documents as tabs.
    /// </summary>
    public class DocumentPane : TabControl
    {
    }

    /// <summary>
    /// Holds the tool contents as tabs.
    /// </summary>
    public class DockablePane : TabControl
    {
    }

    /// <summary>
    /// A content with a title, shown as the tab header.
    /// </summary>
    public class ManagedContent : TabItem
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(string), typeof(ManagedContent),
            new PropertyMetadata(null, (d, e) => ((ManagedContent)d).Header = e.NewValue));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
    }

    public class DocumentContent : ManagedContent
    {
    }

    public class DockableContent : ManagedContent
    {
    }
}
