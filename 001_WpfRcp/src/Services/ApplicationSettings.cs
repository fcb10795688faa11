/*
 * Holds window placement, view, language, theme and thread-pool preferences, plus a bag of generic
 * values. Every change raises PropertyChanged so that bound views follow it. The constructor and
 * RestoreDefaults share SetDefaults, so a new instance and a reset one start from the same values.
 * A reset also raises DefaultsRestored for listeners. The class is serializable, and the fields
 * marked NonSerialized are left out, so a deserialized instance has NoSplash false and no
 * DefaultsRestored subscribers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using WpfRcp.Core.Common;
using WpfRcp.Core.Services;

namespace WpfRcp.Services
{
    /// <summary>
    /// The application's settings, saved by the <see cref="SettingsService"/>. NoSplash holds for
    /// one run only and is not saved.
    /// </summary>
    [Serializable]
    public class ApplicationSettings : BindableBase, IApplicationSettings
    {
        // The user's language when the program started, before a saved language is applied.
        private static readonly CultureInfo s_DefaultCulture = CultureInfo.CurrentUICulture;
        /// <summary>
        /// Free-form values keyed by name. They are serialized with the rest and untouched by a
        /// reset, so removing an entry is the only way to drop one.
        /// </summary>
        private Dictionary<string, object> m_Generic = new Dictionary<string, object>();
        private bool m_IsHeaderVisible;
        private double m_WorkspaceScale;
        private double m_WindowTop;
        private double m_WindowLeft;
        private double m_WindowWidth;
        private double m_WindowHeight;
        private bool m_IsMaximized;
        private bool m_IsFullScreen;
        private string m_CurrentCulture;
        private string m_CurrentTheme;
        private bool m_UseThreadPool;
        private int m_ThreadPoolSize;
        [NonSerialized]
        private bool m_NoSplash;
        /// <summary>
        /// The handler list stays out of the serialized data, so subscribers are never written with
        /// the settings and must subscribe again after loading.
        /// </summary>
        [NonSerialized]
        private EventHandler m_DefaultsRestored;

        public ApplicationSettings()
        {
            SetDefaults();
        }

        public event EventHandler DefaultsRestored
        {
            add { m_DefaultsRestored += value; }
            remove { m_DefaultsRestored -= value; }
        }

        public IDictionary<string, object> Generic
        {
            get { return m_Generic; }
        }

        public bool IsHeaderVisible
        {
            get { return m_IsHeaderVisible; }
            // Every setter here raises PropertyChanged even when the value is unchanged. The name
            // strings must match the property names, or bindings miss the change.
            set { m_IsHeaderVisible = value; OnPropertyChanged("IsHeaderVisible"); }
        }

        public double WorkspaceScale
        {
            get { return m_WorkspaceScale; }
            set { m_WorkspaceScale = value; OnPropertyChanged("WorkspaceScale"); }
        }

        public double WindowTop
        {
            get { return m_WindowTop; }
            set { m_WindowTop = value; OnPropertyChanged("WindowTop"); }
        }

        public double WindowLeft
        {
            get { return m_WindowLeft; }
            set { m_WindowLeft = value; OnPropertyChanged("WindowLeft"); }
        }

        public double WindowWidth
        {
            get { return m_WindowWidth; }
            set { m_WindowWidth = value; OnPropertyChanged("WindowWidth"); }
        }

        public double WindowHeight
        {
            get { return m_WindowHeight; }
            set { m_WindowHeight = value; OnPropertyChanged("WindowHeight"); }
        }

        public bool IsMaximized
        {
            get { return m_IsMaximized; }
            set { m_IsMaximized = value; OnPropertyChanged("IsMaximized"); }
        }

        public bool IsFullScreen
        {
            get { return m_IsFullScreen; }
            set { m_IsFullScreen = value; OnPropertyChanged("IsFullScreen"); }
        }

        /// <summary>
        /// Kept by name, since a culture is not serializable.
        /// </summary>
        public CultureInfo CurrentCulture
        {
            // Each read builds a new CultureInfo from the stored name, so callers never share an
            // instance, and an unknown name throws CultureNotFoundException here.
            get { return new CultureInfo(m_CurrentCulture); }
            set { m_CurrentCulture = value.Name; OnPropertyChanged("CurrentCulture"); }
        }

        public string CurrentTheme
        {
            get { return m_CurrentTheme; }
            set { m_CurrentTheme = value; OnPropertyChanged("CurrentTheme"); }
        }

        public bool UseThreadPool
        {
            get { return m_UseThreadPool; }
            set { m_UseThreadPool = value; OnPropertyChanged("UseThreadPool"); }
        }

        public int ThreadPoolSize
        {
            get { return m_ThreadPoolSize; }
            set { m_ThreadPoolSize = value; OnPropertyChanged("ThreadPoolSize"); }
        }

        public bool NoSplash
        {
            get { return m_NoSplash; }
            set { m_NoSplash = value; OnPropertyChanged("NoSplash"); }
        }

        /// <summary>
        /// Puts back every setting but the generic values.
        /// </summary>
        public void RestoreDefaults()
        {
            // Defaults are written first, so DefaultsRestored handlers already read the reset
            // values.
            SetDefaults();
            // The handler is copied to a local before the null check, so a subscriber leaving at
            // that moment cannot cause a call on null.
            var handler = m_DefaultsRestored;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void SetDefaults()
        {
            // Each default goes through its property setter, so a reset notifies bound views of
            // every value. Example: after a maximized session, IsMaximized returns to false and
            // the stored placement becomes left 100, top 100, 1024 by 768.
            IsHeaderVisible = true;
            WorkspaceScale = 1;
            WindowTop = 100;
            WindowLeft = 100;
            WindowWidth = 1024;
            WindowHeight = 768;
            IsMaximized = false;
            IsFullScreen = false;
            CurrentCulture = s_DefaultCulture;
            CurrentTheme = ThemeService.DefaultTheme;
            UseThreadPool = false;
            // NoSplash is absent from the defaults, so a reset keeps whatever this run set.
            ThreadPoolSize = 4;
        }
    }
}
