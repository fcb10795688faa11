using System.IO;
using System.Reflection;
using WpfRcp.Core.Services;

namespace WpfRcp.Services
{
    /// <summary>
    /// Reads embedded resources, by manifest name or by path within the assembly.
    /// </summary>
    public class ResourceManagerImpl : IResourceManager
    {
        /// <summary>
        /// Returns null when the assembly has no such resource.
        /// </summary>
        public Stream GetResource(Assembly assembly, string resourcePath)
        {
            return assembly.GetManifestResourceStream(resourcePath)
                   ?? assembly.GetManifestResourceStream(assembly.GetName().Name + "." +
                                                         resourcePath.Replace('/', '.').Replace('\\', '.'));
        }

        public string GetTextResource(Assembly assembly, string resourcePath)
        {
            using (var stream = GetResource(assembly, resourcePath))
            {
                if (stream == null)
                    return null;
                using (var reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }
    }
}
