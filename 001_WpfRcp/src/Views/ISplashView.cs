/*
 * Declares a splash view whose presentation model can be set but never read.
 */
using WpfRcp.Core.Views;
using WpfRcp.Views.Presenters;

namespace WpfRcp.Views
{
    public interface ISplashView : IView
    {
        SplashViewPresentationModel PresentationModel { set; }
    }
}
