namespace WpfRcp.PropertyModel
{
    /// <summary>
    /// Delegate for calculating a transient - non settable property value.
    /// </summary>
    /// <param name="propertyContainer">container providing calculation parameters</param>
    /// <returns>calculated value</returns>
    public delegate object TransientPropertyCallback(IPropertyContainer propertyContainer);
}
