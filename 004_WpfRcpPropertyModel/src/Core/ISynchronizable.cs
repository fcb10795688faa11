/*
 * Exposes a settable flag telling whether the object is currently synchronizing.
 */
namespace WpfRcp.PropertyModel.Core
{
    public interface ISynchronizable
    {
        bool IsSynchronizing { get; set; }
    }
}
