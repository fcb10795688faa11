/*
 * Declares a jobs view with a settable presentation model, without extending IView.
 */
using WpfRcp.Views.Presenters;

namespace WpfRcp.Views
{
    public interface IJobsView
    {
        JobsViewPresentationModel PresentationModel { get; set; }
    }
}
