namespace WpfRcp.Core.Services.Commands
{
    /// <summary>
    /// Registry of command categories and command descriptors, each registered by name.
    /// </summary>
    public interface IActionRegistry
    {
        /// <summary>
        /// Categories registered so far. RegisterCommand takes a category name.
        /// </summary>
        ICommandCategoryCollection CommandCategories { get; }
        ICommandDescriptorCollection CommandDescriptors { get; }

        /// <summary>
        /// Registers the command category.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        ICommandCategory RegisterCommandCategory(string path);

        /// <summary>
        /// Registers the command.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="categoryName">The category name.</param>
        /// <param name="command">The command.</param>
        /// <returns></returns>
        ICommandDescriptor RegisterCommand(string name, string categoryName,  System.Windows.Input.ICommand command);
    }
}
