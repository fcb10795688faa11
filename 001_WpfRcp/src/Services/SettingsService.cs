using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Unity;
using WpfRcp.Core.Services;

namespace WpfRcp.Services
{
    /// <summary>
    /// Keeps the application settings, the settings of each view type and registered settings
    /// classes in one file. The file is written with a data contract serializer, which keeps
    /// the fields of [Serializable] classes (less [NonSerialized] ones) and runs no constructor
    /// when reading, so view settings read back are not new.
    /// </summary>
    public class SettingsService : ISettingsService
    {
        private const string KnownTypesAttribute = "knownTypes";

        private readonly string m_FileName;
        private readonly SettingsData m_Data;

        /// <summary>
        /// Uses settings.xml in the user's application data folder, under the entry assembly's name.
        /// </summary>
        [InjectionConstructor]
        public SettingsService()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                (System.Reflection.Assembly.GetEntryAssembly() ?? typeof(SettingsService).Assembly).GetName().Name,
                "settings.xml"))
        {
        }

        public SettingsService(string fileName)
        {
            m_FileName = fileName;
            m_Data = File.Exists(fileName) ? Load(fileName) : new SettingsData();
        }

        public IApplicationSettings Settings
        {
            get { return m_Data.Application; }
        }

        public void Save()
        {
            var knownTypes = m_Data.KnownTypes().ToList();
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_FileName)));
            using (var writer = XmlWriter.Create(m_FileName, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("Settings");
                writer.WriteAttributeString(KnownTypesAttribute,
                    string.Join("|", knownTypes.Select(t => t.AssemblyQualifiedName)));
                new DataContractSerializer(typeof(SettingsData), knownTypes).WriteObject(writer, m_Data);
                writer.WriteEndElement();
            }
        }

        public T RegisterSettingsClass<T>()
        {
            return GetOrCreate<T>(m_Data.Classes, typeof(T));
        }

        public TSettings GetViewSettings<TView, TSettings>()
            where TView : class
            where TSettings : class
        {
            return GetViewSettings<TSettings>(typeof(TView));
        }

        /// <summary>
        /// Creates the settings of a view type on first request.
        /// </summary>
        public TSettings GetViewSettings<TSettings>(Type viewType) where TSettings : class
        {
            return GetOrCreate<TSettings>(m_Data.Views, viewType);
        }

        /// <summary>
        /// Returns the default of T for a key never set.
        /// </summary>
        public T GetGenericValue<T>(string key)
        {
            object value;
            return Settings.Generic.TryGetValue(key, out value) ? (T)value : default(T);
        }

        public void SetGenericValue<T>(string key, T value)
        {
            Settings.Generic[key] = value;
        }

        /// <summary>
        /// The settings kept under the type's name, created on first request.
        /// </summary>
        private static T GetOrCreate<T>(Dictionary<string, object> settings, Type key)
        {
            object value;
            if (!settings.TryGetValue(key.FullName, out value))
            {
                value = Activator.CreateInstance<T>();
                settings.Add(key.FullName, value);
            }
            return (T)value;
        }

        private static SettingsData Load(string fileName)
        {
            using (var reader = XmlReader.Create(fileName))
            {
                reader.MoveToContent();
                var knownTypes = (reader.GetAttribute(KnownTypesAttribute) ?? string.Empty)
                    .Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(name => Type.GetType(name, true));
                reader.ReadStartElement("Settings");
                return (SettingsData)new DataContractSerializer(typeof(SettingsData), knownTypes).ReadObject(reader);
            }
        }

        [Serializable]
        private class SettingsData
        {
            public ApplicationSettings Application = new ApplicationSettings();
            public Dictionary<string, object> Views = new Dictionary<string, object>();
            public Dictionary<string, object> Classes = new Dictionary<string, object>();

            public IEnumerable<Type> KnownTypes()
            {
                return Views.Values.Concat(Classes.Values).Concat(Application.Generic.Values)
                    .Where(value => value != null).Select(value => value.GetType()).Distinct();
            }
        }
    }
}
