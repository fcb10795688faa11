/*
 * Shows a message box with a title and a message, and optionally buttons, icons and an owner, then
 * returns the choice of the user as a MessageBoxViewResult.
 */
namespace WpfRcp.Core.Views
{
    public interface IMessageBox
    {
        MessageBoxViewResult Show(string title, string message);
        MessageBoxViewResult Show(string title, string message, MessageBoxViewButtons buttons);
        MessageBoxViewResult Show(string title, string message, MessageBoxViewButtons buttons, MessageBoxViewIcons icons);

        /// <summary>
        /// The owner is typed as object, and only these two overloads take one.
        /// </summary>
        MessageBoxViewResult Show(object owner, string title, string message, MessageBoxViewButtons buttons);
        MessageBoxViewResult Show(object owner, string title, string message, MessageBoxViewButtons buttons, MessageBoxViewIcons icons);
    }
}
