namespace WpfRcp.Core.Controllers
{
    /// <summary>
    /// Provides methods for opening file and directory dialogs
    /// </summary>
    public interface IDialogController
    {
        /// <summary>
        /// Show Open file dialog
        /// </summary>
        /// <param name="title">The title of the file dailog</param>
        /// <param name="filterNames">The filter names. (i.e "Executable", "Configuration File")</param>
        /// <param name="filters">The filters. (i.e. "*.exe;*.com", "*.cfg")</param>
        /// <returns></returns>
        DialogResult OpenFileDialog(string title, string[] filterNames, string[] filters, bool allowMultiSelect);

        /// <summary>
        /// Show Save file dialog
        /// </summary>
        /// <param name="title">The title of the file dialog</param>
        /// <param name="filterNames">The filter names. (i.e "Executable", "Configuration File")</param>
        /// <param name="filters">The filters. (i.e. "*.exe;*.com", "*.cfg")</param>
        /// <returns></returns>
        DialogResult SaveFileDialog(string title, string[] filterNames, string[] filters);

        /// <summary>
        /// Show Save file dialog
        /// </summary>
        /// <param name="title">The title of the file dialog</param>
        /// <param name="filterNames">The filter names. (i.e "Executable", "Configuration File")</param>
        /// <param name="filters">The filters. (i.e. "*.exe;*.com", "*.cfg")</param>
        /// <param name="defaultExtension">Extension used when user does not define an extension</param>
        /// <returns></returns>
        DialogResult SaveFileDialog(string title, string[] filterNames, string[] filters, string defaultExtension);


        /// <summary>
        /// Shows the open directory dialog
        /// </summary>
        /// <param name="title">The title of the dialog</param>
        /// <returns></returns>
        DialogResult OpenDirectoryDialog(string title);
    }
}
