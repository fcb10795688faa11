using WpfRcp.Views.Presenters;

namespace WpfRcp.Views
{
    /// <summary>
    /// The general page of the options window.
    /// </summary>
    public interface ICommonOptionsView
    {
        CommonOptionsViewPresentationModel PresentationModel { get; set; }
    }
}
