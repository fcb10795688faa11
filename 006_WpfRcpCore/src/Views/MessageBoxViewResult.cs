/*
 * Lists the results that a message box view can report.
 */
namespace WpfRcp.Core.Views
{
    public enum MessageBoxViewResult
    {
        OK,
        Cancel,
        Yes,
        No,        
        /// <summary>
        /// None is declared last, so default(MessageBoxViewResult) is OK rather than None.
        /// </summary>
        None
    }
}
