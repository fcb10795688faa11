using WpfRcp.Core.Views;
using WpfRcp.Views.Presenters;

namespace WpfRcp.Views
{
    /// <summary>
    /// Declares a modules-info view with a settable presentation model and read-only height and
    /// width.
    /// </summary>
    public interface IModulesInfoView : IView
    {
        ModulesInfoPresentationModel PresentationModel { get; set; }
        
        double ActualHeight { get; }
        double ActualWidth { get; }
    }
}
