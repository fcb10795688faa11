/*
 * Lets the toolbar presenter and its view refer to each other through Model.
 */
using WpfRcp.Modules.Panels.Views.Presenters;

namespace WpfRcp.Modules.Panels.Views
{
    public interface IToolbarView
    {
        ToolbarPresentationModel Model { get; set; }

    }
}
