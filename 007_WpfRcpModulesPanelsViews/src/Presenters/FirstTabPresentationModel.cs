using Microsoft.Practices.Composite.Presentation.Commands;
using WpfRcp.Core.Controllers;
using WpfRcp.Core.Services;
using WpfRcp.Core.Views.Presenters;

using WpfRcp.Core.Common.Workbench;
using WpfRcp.Modules.Panels.Views.Controllers;

namespace WpfRcp.Modules.Panels.Views.Presenters
{
    /// <summary>
    /// Creates the View_First presentation model
    /// </summary>
    public class FirstTabPresentationModel : PresenterBase<IFirstTabView>
    {
        private readonly IContainerFacade m_Container;
        private readonly IDialogController m_DialogController;
        private readonly IWorkbenchService m_WorkbenchService;
        /// <summary>
        /// The last file chosen; it stays after a dialog is cancelled, so a later display shows
        /// that file again.
        /// </summary>
        private string m_FileName;

        /// <summary>
        /// Command for opening a file
        /// </summary>
        public DelegateCommand<object> OpenFileCommand { get; set; }
        /// <summary>
        /// Command for showing a file (which is stored in the FileName member)
        /// </summary>
        public DelegateCommand<object> DisplayFileCommand { get; set; }
        /// <summary>
        /// Command for opening and showing a file
        /// </summary>
        public DelegateCommand<object> OpenAndDisplayFileCommand { get; set; }

        /// <summary>
        /// Name of the file which is currently displayed
        /// </summary>
        public string FileName
        {
            get { return m_FileName; }
            private set
            {
                m_FileName = value;
                // Lets the bound view show the chosen file name.
                OnPropertyChanged("FileName");
            }

        }

        /// <summary>
        /// Creates a new FirstTabPresentationModel instance
        /// </summary>
        /// <param name="firstTabView">the View_First view</param>
        /// <param name="container">the dependency injection container</param>
        /// <param name="dialogController">the dialog controller</param>
        /// <param name="workbenchService">the workbench where views are hosted</param>
        public FirstTabPresentationModel(IFirstTabView firstTabView, IContainerFacade container, IDialogController dialogController, IWorkbenchService workbenchService)
        {
            View = firstTabView;
            View.Model = this;
            m_Container = container;
            m_DialogController = dialogController;
            m_WorkbenchService = workbenchService;
            OpenFileCommand = new DelegateCommand<object>(ExecuteOpenFileCommand);
            DisplayFileCommand = new DelegateCommand<object>(ExecuteDisplayFileCommand);
            OpenAndDisplayFileCommand = new DelegateCommand<object>(ExecuteOpenAndDisplayFileCommand);
        }

       

        private void ExecuteOpenFileCommand(object arg)
        { 
            var result = m_DialogController.OpenFileDialog(Properties.Resources.OpenFileWindow, new[] { Properties.Resources.TextFilesFilterName },
                                              new[] { Properties.Resources.TextFilesFilterExtension }, false);
            // On cancel FileName keeps its old value.
            if (result.Ok)
            {
                FileName = result.FileName;
            }
        }

        private void ExecuteDisplayFileCommand(object arg)
        {
            // Before any file is chosen there is nothing to display.
            if (string.IsNullOrEmpty(FileName))
            {
                return;
            }

            // A new presenter each time, since that type is not registered as a singleton.
            var fileContentPresentationModel = m_Container.Resolve<FileContentPresentationModel>();
            var controller = m_Container.Resolve<ContentProcessor>();
            var reader = controller.GetInput(FileName);
            // The whole file is read into memory in one go.
            fileContentPresentationModel.Text = reader.ReadToEnd();
            reader.Close();

            var documentItem = new DocumentItem(Properties.Resources.Displaying + " - " + FileName, fileContentPresentationModel.View);
            m_WorkbenchService.Add(documentItem);
        }

        private void ExecuteOpenAndDisplayFileCommand(object arg)
        {
            // If the dialog is cancelled, the display step still shows the file chosen before, if
            // any.
            ExecuteOpenFileCommand(arg);
            ExecuteDisplayFileCommand(arg);
        }
    }
}
