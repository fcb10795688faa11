/*
 * A read-only name shared by the command and menu types that derive from this interface.
 */
namespace WpfRcp.Core.Services.Commands
{
    public interface INameBasedItem
    {
        string Name { get; }
    }
}
