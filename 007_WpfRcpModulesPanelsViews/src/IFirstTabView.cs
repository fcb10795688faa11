/*
 * Lets the first tab presenter and its view refer to each other through Model.
 */
using WpfRcp.Modules.Panels.Views.Presenters;

namespace WpfRcp.Modules.Panels.Views
{
    public interface IFirstTabView
    {
        FirstTabPresentationModel Model { get; set; }
    }
}
