using System.Globalization;

namespace WpfRcp.Core.Common.Localization
{
    /// <summary>
    /// Called when <see cref="LocExtension"/> needs a value.
    /// </summary>
    /// <param name="resxName">Name of the <c>*.resx</c> file (without the <c>resx</c> extension).</param>
    /// <param name="key">Resource key.</param>
    /// <param name="culture"><see cref="CultureInfo"/></param>
    /// <returns>Located resource.</returns>
    public delegate object GetResourceHandler(string resxName, string key, CultureInfo culture);
}
