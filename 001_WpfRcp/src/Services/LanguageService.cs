using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Composite.Events;
using WpfRcp.Core.Common;
using WpfRcp.Core.Common.Localization;
using WpfRcp.Core.Globals;
using WpfRcp.Core.Services;

namespace WpfRcp.Services
{
    /// <summary>
    /// Switches the language of the application: thread cultures, the culture of the markup
    /// extensions and of the resources, and the saved setting; then publishes the change. Restored
    /// defaults bring back the default language.
    /// </summary>
    public class LanguageService : BindableBase, ILanguageService
    {
        private readonly IEventAggregator m_EventAggregator;
        private readonly IApplicationSettings m_Settings;

        public LanguageService(IEventAggregator eventAggregator, IApplicationSettings settings)
        {
            m_EventAggregator = eventAggregator;
            m_Settings = settings;
            settings.DefaultsRestored += (sender, e) => CurrentCulture = settings.CurrentCulture;
        }

        /// <summary>
        /// English, and each culture that has a folder of translated resources beside the program.
        /// </summary>
        public IList<CultureInfo> SupportedLanguages
        {
            get
            {
                var languages = new List<CultureInfo> { new CultureInfo("en-US") };
                var baseDirectory = System.AppContext.BaseDirectory;
                languages.AddRange(CultureInfo.GetCultures(CultureTypes.AllCultures)
                    .Where(c => c.Name.Length > 0 && File.Exists(Path.Combine(baseDirectory, c.Name, "WpfRcp.resources.dll"))));
                return languages;
            }
        }

        public CultureInfo CurrentCulture
        {
            get { return Thread.CurrentThread.CurrentUICulture; }
            set { SetLanguage(value); }
        }

        public void SetLanguage(CultureInfo culture)
        {
            Thread.CurrentThread.CurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            CultureManager.UICulture = culture;
            Properties.Resources.Culture = culture;
            m_Settings.CurrentCulture = culture;
            OnPropertyChanged("CurrentCulture");
            m_EventAggregator.GetEvent<LanguageChangedEvent>().Publish(culture);
        }
    }
}
