using System.Collections.Generic;
using WpfRcp.Core.Common;

namespace WpfRcp.Core.Services
{
    /// <summary>
    /// Provides access to available themes (regs).
    /// </summary>
    public interface IThemeService
    {
        /// <summary>
        /// Gets the supported themes.
        /// </summary>
        /// <value>The supported themes.</value>
        IList<Theme> SupportedThemes { get; }

        /// <summary>
        /// Gets or sets the current theme.
        /// </summary>
        /// <value>The current theme.</value>
        Theme CurrentTheme { get; set; }

        /// <summary>
        /// Sets the current theme.
        /// </summary>
        /// <param name="theme">The theme.</param>
        void SetTheme(Theme theme);
    }
}
