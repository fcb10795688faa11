/*
 * Exposes the path of an item as a read-only StringPath.
 */
using WpfRcp.Core.Common;

namespace WpfRcp.Core.Services.Commands
{
    public interface IPathBasedItem
    {
        StringPath ItemPath { get; }
    }
}
