/*
 * Restores and saves a window's size, position and maximized state when the attached Save property
 * is set to true on that window. The property's change callback builds a behavior bound to the
 * window and subscribes it to Loaded and Closing. On Loaded it reads the settings entry kept for
 * the window's runtime type and applies it, unless that entry is still new. On Closing it writes
 * the current bounds and state into the entry the service returns and marks it as no longer new.
 */
using System.ComponentModel;
using System.Windows;
using CommonServiceLocator;
using WpfRcp.Core.Services;
using WpfRcp.Core.Views;
using WpfRcp.Controls;

namespace WpfRcp.Core.Common.Behaviors {
    public class WindowSettingsBehavior {
        private readonly Window m_Window;
        /// <summary>
        /// The change callback does all the wiring, so only a change to true on a Window has an
        /// effect. A false value, or a target that is not a Window, does nothing.
        /// </summary>
        public static readonly DependencyProperty SaveProperty = DependencyProperty.RegisterAttached("Save", typeof(bool), typeof(WindowSettingsBehavior), new FrameworkPropertyMetadata(OnSaveInvalidated));


        public WindowSettingsBehavior(Window window) {
            m_Window = window;
        }

        public static void SetSave(DependencyObject dependencyObject, bool enabled) {
            dependencyObject.SetValue(SaveProperty, enabled);
        }

        private static void OnSaveInvalidated(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
            Window window = dependencyObject as Window;
            if (window != null && (bool)e.NewValue) {
                // No reference to the behavior is stored here; the event handlers that Attach
                // subscribes keep it reachable for as long as the window lives.
                WindowSettingsBehavior behaviour = new WindowSettingsBehavior(window);
                behaviour.Attach();
            }
        }

        protected virtual void LoadWindowState() {
            ISettingsService settingsService = ServiceLocator.Current.GetInstance<ISettingsService>();
            ViewSettings settings = settingsService.GetViewSettings<ViewSettings>(m_Window.GetType());
            // A new entry means nothing has been saved for this window type yet, so the window
            // keeps the size and position it already has.
            if (!settings.IsNew) {
                m_Window.Height = settings.Height;
                m_Window.Width = settings.Width;
                m_Window.Top = settings.Top;
                m_Window.Left = settings.Left;
                // ChromeWindow is maximized through its own IsMaximized property; any other window
                // uses WindowState.
                if (m_Window is ChromeWindow) {
                    ((ChromeWindow)m_Window).IsMaximized = settings.IsMaximized;
                } else {
                    m_Window.WindowState = settings.IsMaximized ? WindowState.Maximized : WindowState.Normal;
                }
            }
        }

        protected virtual void SaveWindowState() {
            ISettingsService settingsService = ServiceLocator.Current.GetInstance<ISettingsService>();
            ViewSettings settings = settingsService.GetViewSettings<ViewSettings>(m_Window.GetType());
            // Maximized is read from WindowState for every window, including ChromeWindow.
            settings.IsMaximized = m_Window.WindowState == WindowState.Maximized;
            settings.Height = m_Window.Height;
            settings.Width = m_Window.Width;
            settings.Top = m_Window.Top;
            settings.Left = m_Window.Left;
            // Clearing IsNew is what lets the next LoadWindowState apply these values.
            settings.IsNew = false;
        }

        private void Attach() {
            if (m_Window != null) {
                // Saving is hooked to Closing, so the bounds are read while the window still has
                // them.
                m_Window.Closing += ClosingHandler;
                m_Window.Loaded += LoadedHandler;
            }
        }

        private void LoadedHandler(object sender, RoutedEventArgs e) {
            LoadWindowState();
        }

        private void ClosingHandler(object sender, CancelEventArgs e) {
            SaveWindowState();
        }
    }
}
