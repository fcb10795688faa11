/*
 * Declares a content comparison against any target that returns an int.
 */
namespace WpfRcp.PropertyModel.Core
{
  public interface IContentComparable
  {
    int CompareContentTo(object target);
  }
}
