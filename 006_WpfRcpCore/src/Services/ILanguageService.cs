using System.Collections.Generic;
using System.Globalization;

namespace WpfRcp.Core.Services
{
    /// <summary>
    /// Provides access to all supported languages.
    /// </summary>
    public interface ILanguageService
    {
        /// <summary>
        /// Gets the supported languages.
        /// </summary>
        /// <value>The supported languages.</value>
        IList<CultureInfo> SupportedLanguages { get; }

        /// <summary>
        /// Gets or sets the current culture.
        /// </summary>
        /// <value>The current culture.</value>
        CultureInfo CurrentCulture { get; set; }

        /// <summary>
        /// Sets the current language.
        /// </summary>
        /// <param name="culture">The cultrure.</param>
        void SetLanguage(CultureInfo culture);
    }
}
