/*
 * Backs the saving panel. FileName, FirstName and LastName hold what the user enters, and each
 * raises a change notification when set. SaveFileCommand writes the two names to a text file. Each
 * save resolves ContentProcessor from the container and asks it for a writer. A null writer means
 * the target already exists, so a warning is shown instead.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using WpfRcp.Core.Services;
using WpfRcp.Core.Views;
using WpfRcp.Core.Views.Presenters;
using WpfRcp.Modules.Panels.Views.Controllers;

namespace WpfRcp.Modules.Panels.Views.Presenters
{
    /// <summary>
    /// Creates the View_Second presentation model
    /// </summary>
    public class SecondTabPresentationModel : PresenterBase<ISecondTabView>
    {


        /// <summary>
        /// Used to resolve ContentProcessor and IMessageBox at save time.
        /// </summary>
        private readonly IContainerFacade m_Container;
        private string m_FileName;
        private string m_FirstName;
        private string m_LastName;


        /// <summary>
        /// Command for saving a file
        /// </summary>
        public DelegateCommand<object> SaveFileCommand { get; set; }

        /// <summary>
        /// File name of saved file
        /// </summary>
        public string FileName
        {
            get { return m_FileName; }
            set
            {
                m_FileName = value;
                OnPropertyChanged("FileName");
            }
        }
        /// <summary>
        /// Stored text
        /// </summary>
        public string FirstName
        {
            get { return m_FirstName; }
            set
            {
                m_FirstName = value;
                OnPropertyChanged("FirstName");
            }
        }
        /// <summary>
        /// Stored text
        /// </summary>
        public string LastName
        {
            get { return m_LastName; }
            set
            {
                m_LastName = value;
                OnPropertyChanged("LastName");
            }
        }


        /// <summary>
        /// Creates a new SecondTabPresentationModel instance
        /// </summary>
        /// <param name="secondTabView">the View_Second view</param>
        /// <param name="container">the dependency injection container</param>
        public SecondTabPresentationModel(ISecondTabView secondTabView, IContainerFacade container)
        {
            View = secondTabView;
            View.Model = this;
            m_Container = container;
            SaveFileCommand = new DelegateCommand<object>(ExecuteSaveFileCommand);
        }


        private void ExecuteSaveFileCommand(object arg)
        {
            var controller = m_Container.Resolve<ContentProcessor>();
            // The path is relative to the current directory and always gets a .txt suffix:
            // FileName notes gives notes.txt; a null FileName concatenates as empty, giving .txt.
            var writer = controller.GetOutput(".", FileName + ".txt");
            // GetOutput returns null when the file already exists, so the existing file is left
            // untouched and the user is warned.
            if (writer == null)
            {
                var messageBox = m_Container.Resolve<IMessageBox>();
                messageBox.Show(Properties.Resources.Warning, Properties.Resources.FileExists,
                                MessageBoxViewButtons.OK, MessageBoxViewIcons.Warning);
            }
            else
            {
                // Each line is a resource label, a colon and the value; a null name leaves only
                // the label and colon. Close flushes the StreamWriter and releases the file.
                writer.WriteLine(Properties.Resources.FirstName + ": " + FirstName);
                writer.WriteLine(Properties.Resources.LastName + ": " + LastName);
                writer.Close();
            }
        }
    }
}
