using WpfRcp.Views.Presenters;

namespace WpfRcp.Views
{
    /// <summary>
    /// The threading page of the options window.
    /// </summary>
    public interface IThreadingOptionsView
    {
        ThreadingOptionsViewPresentationModel PresentationModel { get; set; }
    }
}
