namespace WpfRcp.Core.Operations
{
    /// <summary>
    /// An operation represents a task which can be executed.
    /// </summary>
    public interface IOperation
    {
        /// <summary>
        /// Gets the txt.
        /// </summary>
        /// <value>The txt.</value>
        string Text { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>The result.</value>
        object Result { get; }

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>The command.</value>
        string Command { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is cancelable.
        /// </summary>
        /// <value><see langword="true"/> if this instance is cancelable; otherwise, <see langword="false"/>.</value>
        bool IsCancelable { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is backgroundable.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if this instance is backgroundable; otherwise, <see langword="false"/>.
        /// </value>
        bool IsBackgroundable { get; }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        void Execute();
    }
}
