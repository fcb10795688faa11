/*
 * Declares a log view, extending IView, with a readable, settable presentation model.
 */
using WpfRcp.Core.Views;
using WpfRcp.Views.Presenters;

namespace WpfRcp.Views
{
    public interface ILogView : IView
    {
        LogViewPresentationModel PresentationModel { get; set; }
    }
}
