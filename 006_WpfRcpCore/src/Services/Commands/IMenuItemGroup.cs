/*
 * A named, positioned group of menu items that belongs to one menu tab and has display text.
 */
namespace WpfRcp.Core.Services.Commands
{
    public interface IMenuItemGroup : INameBasedItem
    {
        int Position { get; set; }

        IMenuTab MenuTab { get; }

        string Text { get; set; }
    }
}
