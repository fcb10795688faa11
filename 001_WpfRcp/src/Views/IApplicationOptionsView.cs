/*
 * Declares an options view whose presentation model can be read and replaced.
 */
using WpfRcp.Core.Views;
using WpfRcp.Views.Presenters;

namespace WpfRcp.Views
{
    public interface IApplicationOptionsView : IView
    {
        ApplicationOptionsViewPresentationModel PresentationModel { get; set; }
    }
}
