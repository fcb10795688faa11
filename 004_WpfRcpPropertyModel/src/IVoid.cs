namespace WpfRcp.PropertyModel
{
    /// <summary>
    /// Marker container type behind <see cref="PropertyContainerType.Void"/>.
    /// </summary>
    public interface IVoid : IPropertyContainer
    {
    }
}
