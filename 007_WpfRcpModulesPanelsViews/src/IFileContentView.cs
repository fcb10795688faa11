/*
 * Lets the file content presenter hand itself to its view, which exposes only a setter.
 */
using WpfRcp.Modules.Panels.Views.Presenters;

namespace WpfRcp.Modules.Panels.Views
{
    public interface IFileContentView
    {
        FileContentPresentationModel Model { set; }
    }
}
