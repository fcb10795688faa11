using WpfRcp.Core.Views.Presenters;

namespace WpfRcp.Core.Views
{
    /// <summary>
    /// Status View
    /// </summary>
    public interface IStatusView : IView
    {
        /// <summary>
        /// Gets or sets the presentation model.
        /// </summary>
        /// <value>The presentation model.</value>
        StatusViewPresentationModel PresentationModel { get; set; }
    }
}
