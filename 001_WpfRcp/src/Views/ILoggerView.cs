/*
 * Declares a logger view with a settable presentation model, extending no interface.
 */
using WpfRcp.Views.Presenters;

namespace WpfRcp.Views
{
    public interface ILoggerView
    {
        LoggerViewPresentationModel PresentationModel { get; set; }
    }
}
