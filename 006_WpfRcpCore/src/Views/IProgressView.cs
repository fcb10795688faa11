namespace WpfRcp.Core.Views
{
    /// <summary>
    /// Progress view
    /// </summary>
    public interface IProgressView
    {
        /// <summary>
        /// Gets or sets the presentation model.
        /// </summary>
        /// <value>The presentation model.</value>
        Views.Presenters.ProgressViewPresentationModel PresentationModel { get; set; }
    }
}
