using System.Windows;

namespace WpfRcp.Controls
{
    public enum ChromeWindowStyle
    {
        Normal,
        NoCaption
    }

    /// <summary>
    /// Window with maximized and full screen states as properties.
    /// </summary>
    public class ChromeWindow : Window
    {
        public static readonly DependencyProperty ChromeWindowStyleProperty = DependencyProperty.Register(
            "ChromeWindowStyle", typeof(ChromeWindowStyle), typeof(ChromeWindow), new PropertyMetadata(ChromeWindowStyle.Normal));

        private bool m_IsFullScreen;

        public ChromeWindowStyle ChromeWindowStyle
        {
            get { return (ChromeWindowStyle)GetValue(ChromeWindowStyleProperty); }
            set { SetValue(ChromeWindowStyleProperty, value); }
        }

        public bool IsMaximized
        {
            get { return WindowState == WindowState.Maximized; }
            set { WindowState = value ? WindowState.Maximized : WindowState.Normal; }
        }

        /// <summary>
        /// Full screen hides the frame and maximizes; leaving it shows a single border, unless the
        /// window has no caption, and restores. The state before is not kept.
        /// </summary>
        public bool IsFullScreen
        {
            get { return m_IsFullScreen; }
            set
            {
                m_IsFullScreen = value;
                WindowStyle = value || ChromeWindowStyle == ChromeWindowStyle.NoCaption ? WindowStyle.None : WindowStyle.SingleBorderWindow;
                WindowState = value ? WindowState.Maximized : WindowState.Normal;
            }
        }
    }
}
