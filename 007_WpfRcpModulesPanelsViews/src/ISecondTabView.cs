/*
 * Lets the second tab presenter and its view refer to each other through Model.
 */
using WpfRcp.Modules.Panels.Views.Presenters;

namespace WpfRcp.Modules.Panels.Views
{
    public interface ISecondTabView
    {
         SecondTabPresentationModel Model { get; set; }
    }
}
