using System.Windows;

namespace WpfRcp.Controls
{
    public delegate void VisibilityChangedRoutedEventHandler(object sender, VisibilityChangedRoutedEventArgs e);

    /// <summary>
    /// Carries the new visibility of the control that raised the event.
    /// </summary>
    public class VisibilityChangedRoutedEventArgs : RoutedEventArgs
    {
        public VisibilityChangedRoutedEventArgs(Visibility visibility)
        {
            Visibility = visibility;
        }

        public Visibility Visibility { get; private set; }
    }
}
