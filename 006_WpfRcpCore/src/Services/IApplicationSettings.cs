using System;
using System.Collections.Generic;
using System.Globalization;
using WpfRcp.Core.Common;

namespace WpfRcp.Core.Services
{
    /// <summary>
    /// Provides access to and holds application wide settings, such as UI preferences,
    /// culture and position / size of views.
    /// </summary>
    public interface IApplicationSettings
    {
        /// <summary>
        /// Generic (serializable) settings dictionary.
        /// </summary>
        IDictionary<string, object> Generic { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is header visible.
        /// </summary>
        /// <value>
        ///     <see langword="true"/> if this instance is header visible; otherwise, <see langword="false"/>.
        /// </value>
        bool IsHeaderVisible { get; set; }

        /// <summary>
        /// Sets the workspace scale.
        /// </summary>
        /// <value>The workspace scale.</value>
        double WorkspaceScale { get; set; }
        
        /// <summary>
        /// Gets or sets the window top.
        /// </summary>
        /// <value>The window top.</value>
        double WindowTop { get; set; }
        
        /// <summary>
        /// Gets or sets the window left.
        /// </summary>
        /// <value>The window left.</value>
        double WindowLeft { get; set; }
        
        /// <summary>
        /// Gets or sets the width of the window.
        /// </summary>
        /// <value>The width of the window.</value>
        double WindowWidth { get; set; }
        
        /// <summary>
        /// Gets or sets the height of the window.
        /// </summary>
        /// <value>The height of the window.</value>
        double WindowHeight { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance is maximized.
        /// </summary>
        /// <value><see langword="true"/> if this instance is maximized; otherwise, <see langword="false"/>.</value>
        bool IsMaximized { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is fullscreen.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if this instance is fullscreen; otherwise, <see langword="false"/>.
        /// </value>
        bool IsFullScreen { get; set; }

        /// <summary>
        /// Gets or sets the current culture.
        /// </summary>
        /// <value>The current culture.</value>
        CultureInfo CurrentCulture { get; set; }

        /// <summary>
        /// Gets or sets the current theme.
        /// </summary>
        /// <value>The current theme.</value>
        string CurrentTheme { get; set; }

        /// <summary>
        /// Gets or sets whether application should use ThreadPool for processing of queued threads
        /// </summary>
        /// <value>The thread pool condition.</value>
        bool UseThreadPool { get; set; }

        /// <summary>
        /// Gets or sets the thread pool size.
        /// </summary>
        /// <value>The Size of the thread pool.</value>
        int ThreadPoolSize { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show splash.
        /// </summary>
        /// <value><see langword="true"/> if no splash should be shown; otherwise, <see langword="false"/>.</value>
        bool NoSplash { get; set; }

        /// <summary>
        /// Restores the defaults.
        /// </summary>
        void RestoreDefaults();

        /// <summary>
        /// Occurs when defaults are restored.
        /// </summary>
        event EventHandler DefaultsRestored;
    }
}
