/*
 * Lists the button sets that a message box view can offer.
 */
namespace WpfRcp.Core.Views
{
    public enum MessageBoxViewButtons
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel
    }
}
