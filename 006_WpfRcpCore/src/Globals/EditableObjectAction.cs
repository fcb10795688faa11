namespace WpfRcp.Core.Globals
{
    /// <summary>
    /// Possible actions on IEditableObject entities
    /// </summary>
    /// <remarks>
    ///     If setting part of ProductModel set <see cref="EditableObjectAction.Commit"/>
    ///     If setting part of ExperimentalModel set <see cref="EditableObjectAction.MakeCopy"/>
    /// </remarks>
    public enum EditableObjectAction
    {
        /// <summary>
        /// Default behaviour is chosen.
        /// </summary>
        Defaults,

        /// <summary>
        /// Object in the collection will be replaced by an copy of it.
        /// </summary>
        MakeCopy,

        /// <summary>
        /// Calls <see cref="System.ComponentModel.IEditableObject.EndEdit"/>
        /// </summary>
        Commit,

        /// <summary>
        /// Calls <see cref="System.ComponentModel.IEditableObject.CancelEdit()"/>
        /// </summary>
        Rollback,
    }
}
