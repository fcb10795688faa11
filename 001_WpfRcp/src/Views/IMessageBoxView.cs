/*
 * Declares a message box view that takes an image key, shows as a dialog, closes, and takes an
 * owner.
 */
using WpfRcp.Views.Presenters;

namespace WpfRcp.Views
{
    public interface IMessageBoxView
    {
        void SetImage(string key);
        bool? ShowDialog();
        void Close();
        MessageBoxViewPresentationModel PresentationModel { get; set; }
        
        object ViewOwner { set; }
    }
}
