using System.Windows.Media;

namespace WpfRcp.Core.Services
{
    /// <summary>
    /// Wpf Rich Client Platform Settings
    /// </summary>
    public interface IRcpSettings
    {
        /// <summary>
        /// Gets or sets the window icon.
        /// </summary>
        /// <value>The window icon.</value>
        ImageSource WindowIcon { get; set; }

        /// <summary>
        /// Gets or sets the about box image.
        /// </summary>
        /// <value>The about box image.</value>
        ImageSource AboutBoxImage { get; set; }

        /// <summary>
        /// Gets or sets the splash screen image. Whether a splash is shown at all is controlled
        /// separately by IApplicationSettings.NoSplash.
        /// </summary>
        ImageSource SplashScreenImage { get; set; }

        /// <summary>
        /// Gets or sets the authors.
        /// </summary>
        /// <value>
        /// The authors.
        /// </value>
        string Authors { get; set; }

        /// <summary>
        /// Gets or sets the name of the app.
        /// </summary>
        /// <value>The name of the app.</value>
        string AppName { get; set; }

        /// <summary>
        /// Gets or sets the name of the app extended.
        /// </summary>
        /// <value>The name of the app extended.</value>
        string AppNameExtended { get; set; }

        /// <summary>
        /// Gets or sets the name of the app.
        /// </summary>
        /// <value>The name of the app.</value>
        string TaskBarAppName { get; set; }

        /// <summary>
        /// Gets or sets the copyright.
        /// </summary>
        /// <value>The copyright.</value>
        string Copyright { get; set; }

        /// <summary>
        /// Gets or sets the ANSI copyright.
        /// </summary>
        /// <value>The ANSI copyright.</value>
        string AnsiCopyright { get; set; }

        /// <summary>
        /// Gets or sets the version suffix.
        /// </summary>
        /// <value>The version suffix.</value>
        string VersionSuffix { get; set; }

        /// <summary>
        /// Gets or sets the status message left.
        /// </summary>
        /// <value>The status message left.</value>
        string StatusMessageLeft { get; set; }

        /// <summary>
        /// Gets or sets the status message right.
        /// </summary>
        /// <value>The status message right.</value>
        string StatusMessageRight { get; set; }
    }
}
