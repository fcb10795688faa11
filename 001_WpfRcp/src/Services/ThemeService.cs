using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WpfRcp.Core.Common;
using WpfRcp.Core.Services;

namespace WpfRcp.Services
{
    /// <summary>
    /// The shell's two themes; the current one is merged into the application's resources. Restored
    /// defaults bring back the default theme.
    /// </summary>
    public class ThemeService : BindableBase, IThemeService
    {
        public const string DefaultTheme = "AvalonDockExpressionLight";

        private readonly IApplicationSettings m_Settings;
        private readonly IList<Theme> m_Themes = new[]
        {
            new Theme(DefaultTheme, new Uri("/AvalonDockControls;component/Resources/AvalonDockExpressionLight.xaml", UriKind.Relative)),
            new Theme("AvalonDockExpressionDark", new Uri("/AvalonDockControls;component/Resources/AvalonDockExpressionDark.xaml", UriKind.Relative))
        };
        private Theme m_CurrentTheme;
        private ResourceDictionary m_Resources;

        public ThemeService(IApplicationSettings settings)
        {
            m_Settings = settings;
            settings.DefaultsRestored += (sender, e) => CurrentTheme = (Theme)settings.CurrentTheme;
        }

        public IList<Theme> SupportedThemes
        {
            get { return m_Themes; }
        }

        public Theme CurrentTheme
        {
            get { return m_CurrentTheme; }
            set { SetTheme(value); }
        }

        /// <summary>
        /// Takes a supported theme, or one of the same name, and replaces the resources of the
        /// theme before.
        /// </summary>
        /// <exception cref="ArgumentException">no supported theme has the name</exception>
        public void SetTheme(Theme theme)
        {
            var supported = m_Themes.FirstOrDefault(t => t.Equals(theme));
            if (supported == null)
                throw new ArgumentException("The theme " + theme + " is not supported.", "theme");
            var resources = new ResourceDictionary { Source = supported.Source };
            var merged = Application.Current.Resources.MergedDictionaries;
            if (m_Resources != null)
                merged.Remove(m_Resources);
            merged.Add(resources);
            m_Resources = resources;
            m_CurrentTheme = supported;
            m_Settings.CurrentTheme = supported.Name;
            OnPropertyChanged("CurrentTheme");
        }
    }
}
