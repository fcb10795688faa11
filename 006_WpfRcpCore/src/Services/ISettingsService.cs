using System;
using WpfRcp.Core.Views;

namespace WpfRcp.Core.Services
{
    /// <summary>
    /// Provides properties and methods to read, store and restore application wide settings,
    /// such as language and positions and sizes of views.
    /// </summary>
    public interface ISettingsService
    {
        /// <summary>
        /// Application (app.config) settings.
        /// </summary>
        /// <remarks>Should be named Configuration, but for compatibility is still named like this.</remarks>
        IApplicationSettings Settings { get; }

        /// <summary>
        /// Saves application wide settings to a persistent storage (i.e file)
        /// </summary>
        void Save();

        /// <summary>
        /// Registers a type, which holds settings.
        /// </summary>
        /// <typeparam name="T">Type, which will hold settings.</typeparam>
        /// <returns>An already registered type, if it has been registered earlier.</returns>
        T RegisterSettingsClass<T>();

        /// <summary>
        /// Gets the view settings.
        /// </summary>
        /// <typeparam name="TView">The type of the view.</typeparam>
        /// <typeparam name="TSettings">The type of the settings.</typeparam>
        /// <returns></returns>
        TSettings GetViewSettings<TView, TSettings>()
            where TView : class
            where TSettings : class;

        /// <summary>
        /// Gets the view settings.
        /// </summary>
        /// <typeparam name="TSettings">The type of the settings.</typeparam>
        /// <param name="viewType">Type of the view.</param>
        /// <returns></returns>
        TSettings GetViewSettings<TSettings>(Type viewType) where TSettings : class;

        /// <summary>
        /// Gets the a generic value from the serializable <see cref="IApplicationSettings.Generic"/>-Dictionary.
        /// </summary>
        /// <typeparam name="T">The type of the value</typeparam>
        /// <param name="key">The key.</param>
        /// <returns>Deserialized value</returns>
        /// <remarks>throws an InvalidCastException when the value cannot be cast to the requested type.</remarks>
        T GetGenericValue<T>(string key);

        /// <summary>
        /// Sets a generic value in the serializable <see cref="IApplicationSettings.Generic"/>-Dictionary.
        /// </summary>
        /// <typeparam name="T">The type of the value</typeparam>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        void SetGenericValue<T>(string key, T value);
    }
}
