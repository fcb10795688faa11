using System.IO;
using System.Reflection;

namespace WpfRcp.Core.Services
{
    /// <summary>
    /// Resource manager
    /// </summary>
    public interface IResourceManager
    {
        /// <summary>
        /// Gets the resource.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="resourcePath">The resource path.</param>
        /// <returns></returns>
        Stream GetResource(Assembly assembly, string resourcePath);

        /// <summary>
        /// Gets the text resource.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="resourcePath">The resource path.</param>
        /// <returns></returns>
        string GetTextResource(Assembly assembly, string resourcePath);
    }
}
