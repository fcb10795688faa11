/*
 * Lists the icons that a message box view can show.
 */
namespace WpfRcp.Core.Views
{
    public enum MessageBoxViewIcons
    {
        Done,
        Question,
        Information,
        Warning,
        Error
    }
}
