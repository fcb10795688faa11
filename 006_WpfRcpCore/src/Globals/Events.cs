using System.Globalization;
using Microsoft.Practices.Composite.Presentation.Events;

namespace WpfRcp.Core.Globals
{
    /// <summary>
    /// Published with the new culture after the language changed.
    /// </summary>
    public class LanguageChangedEvent : CompositePresentationEvent<CultureInfo>
    {
    }

    /// <summary>
    /// Published once the shell has started.
    /// </summary>
    public class ApplicationStartedEvent : CompositePresentationEvent<object>
    {
    }

    /// <summary>
    /// Published when the application stops, after the settings are saved.
    /// </summary>
    public class ApplicationStoppedEvent : CompositePresentationEvent<object>
    {
    }
}
