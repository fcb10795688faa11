namespace WpfRcp.Core.Views
{
    /// <summary>
    /// The control that hosts the main menu in the shell's header.
    /// </summary>
    public interface IMenuControl
    {
    }
}
