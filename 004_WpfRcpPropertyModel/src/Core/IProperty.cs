/*
 * Pairs a MetaProperty definition with a readable, writable value.
 */
namespace WpfRcp.PropertyModel.Core
{
    public interface IProperty
    {
        MetaProperty MetaProperty { get; }

        object Value { get; set; }
    }
}
