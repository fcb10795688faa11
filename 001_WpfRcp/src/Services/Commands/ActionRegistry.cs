using System.Windows.Input;
using WpfRcp.Core.Services.Commands;

namespace WpfRcp.Services.Commands
{
    /// <summary>
    /// Command categories and the commands registered in them, by name.
    /// </summary>
    public class ActionRegistry : IActionRegistry
    {
        private readonly CommandCategoryCollection m_CommandCategories = new CommandCategoryCollection();
        private readonly CommandDescriptorCollection m_CommandDescriptors = new CommandDescriptorCollection();

        public ICommandCategoryCollection CommandCategories
        {
            get { return m_CommandCategories; }
        }

        public ICommandDescriptorCollection CommandDescriptors
        {
            get { return m_CommandDescriptors; }
        }

        /// <summary>
        /// Returns the category already registered under the path, if any.
        /// </summary>
        public ICommandCategory RegisterCommandCategory(string path)
        {
            if (m_CommandCategories.ContainsItemWithName(path))
                return m_CommandCategories[path];
            var category = new CommandCategory(path);
            m_CommandCategories.Add(category);
            return category;
        }

        /// <exception cref="System.ArgumentException">the category is not registered, or the name is taken</exception>
        public ICommandDescriptor RegisterCommand(string name, string categoryName, ICommand command)
        {
            var descriptor = new CommandDescriptor(name, m_CommandCategories[categoryName], command);
            m_CommandDescriptors.Add(descriptor);
            return descriptor;
        }
    }
}
