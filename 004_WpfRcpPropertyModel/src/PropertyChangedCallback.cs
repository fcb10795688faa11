namespace WpfRcp.PropertyModel
{
    /// <summary>
    /// Delegate for property changed callback on PropertyMetadata
    /// </summary>
    /// <param name="container"></param>
    /// <param name="e"></param>
    public delegate void PropertyChangedCallback(IPropertyContainer container, PropertyChangedEventArgs e);
}
