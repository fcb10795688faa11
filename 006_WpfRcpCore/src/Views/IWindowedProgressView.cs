/*
 * Adds window handling to a progress view: modeless or modal display, an owner, and closing.
 */
namespace WpfRcp.Core.Views
{
    public interface IWindowedProgressView : IProgressView
    {
        void Show();

        bool? ShowDialog();

        object OwnerView { get; set; }

        void Close();
    }
}
