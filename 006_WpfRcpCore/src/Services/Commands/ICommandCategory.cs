/*
 * A named command category whose description can be read and changed.
 */
namespace WpfRcp.Core.Services.Commands
{
    public interface ICommandCategory : INameBasedItem
    {
        string Description { get; set; }
    }
}
