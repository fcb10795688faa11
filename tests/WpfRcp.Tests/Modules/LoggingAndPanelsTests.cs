/*
 * Checks the log4net logging service and two panel presenters. The logging test routes log4net
 * into a LogManager through an appender and reads back each entry's message and level. The panel
 * tests run the tab presenters in a fresh temporary folder against a message box, dialog
 * controller and workbench that answer or record as told. They check that saving never overwrites
 * a file and that an opened file, even one held open by another writer, becomes a document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net.Config;
using Microsoft.Practices.Composite.Logging;
using Unity;
using WpfRcp.Core.Common.Workbench;
using WpfRcp.Core.Controllers;
using WpfRcp.Core.Services;
using WpfRcp.Core.Views;
using WpfRcp.Logging.Log4Net;
using WpfRcp.Modules.Panels.Views;
using WpfRcp.Modules.Panels.Views.Presenters;
using WpfRcp.Services;
using WpfRcp.Tests.Framework;
using Xunit;

namespace WpfRcp.Tests.Modules
{
    public class LoggingTests
    {
        [Fact]
        public void AMessageLoggedThroughTheServiceReachesTheLogManager()
        {
            var logManager = new LogManager();
            // BasicConfigurator sends log4net output to this appender, so both calls below land in
            // logManager; the setting is process-wide and stays after the test.
            BasicConfigurator.Configure(new LogManagerAppender(logManager));
            var logger = new Log4NetLoggerService();

            // Category.Warn comes out as log4net's Warn level.
            logger.Log("from the facade", Category.Warn, Priority.High);
            // TraceEventType.Critical comes out as log4net's Error level, as the assert below
            // requires.
            logger.Log("from the service", "WpfRcp.UI", System.Diagnostics.TraceEventType.Critical, "Title");

            var entries = logManager.ReadOnlyLogEntries.Cast<Log4NetLogEntry>().ToList();
            Assert.Equal(new[] { "from the facade", "from the service" }, entries.Select(e => e.Message));
            Assert.Equal(new[] { log4net.Core.Level.Warn, log4net.Core.Level.Error }, entries.Select(e => e.Level));
        }
    }

    public class StandInSecondTabView : ISecondTabView
    {
        public SecondTabPresentationModel Model { get; set; }
    }

    public class StandInFirstTabView : IFirstTabView
    {
        public FirstTabPresentationModel Model { get; set; }
    }

    public class StandInFileContentView : IFileContentView
    {
        public FileContentPresentationModel Shown;
        /// <summary>
        /// Write-only: the model the presenter assigns is kept in Shown so the test can read the
        /// text it was given.
        /// </summary>
        public FileContentPresentationModel Model { set { Shown = value; } }
    }

    /// <summary>Answers every open dialog with the given file, or cancels when there is none.</summary>
    public class AnsweringDialogController : IDialogController
    {
        public string File;

        public DialogResult OpenFileDialog(string title, string[] filterNames, string[] filters, bool allowMultiSelect)
        {
            // A null File answers as a cancelled dialog; otherwise the file is both the single
            // name and the only item in the list.
            return File == null ? new DialogResult(false, null, null) : new DialogResult(true, File, new[] { File });
        }

        public DialogResult SaveFileDialog(string title, string[] filterNames, string[] filters) { throw new NotSupportedException(); }
        public DialogResult SaveFileDialog(string title, string[] filterNames, string[] filters, string defaultExtension) { throw new NotSupportedException(); }
        public DialogResult OpenDirectoryDialog(string title) { throw new NotSupportedException(); }
    }

    public class RecordingWorkbench : IWorkbenchService
    {
        public readonly List<WorkbenchItem> Items = new List<WorkbenchItem>();

        public IList<WorkbenchItem> WorkbenchItems { get { return Items; } }
        /// <summary>
        /// The most recently added document counts as the active one.
        /// </summary>
        public DocumentItem ActiveDocument { get { return Items.OfType<DocumentItem>().LastOrDefault(); } }
        public void Add(DocumentItem workbenchItem) { Items.Add(workbenchItem); }
        public void Add(ViewItem viewItem) { Items.Add(viewItem); }
        public void Add(ViewItem viewItem, DockStyle style) { Items.Add(viewItem); }
        public void AddGroup(DockStyle style, ViewItem viewItem, params ViewItem[] viewItems) { throw new NotSupportedException(); }
        public void Remove(DocumentItem workbenchItem) { Items.Remove(workbenchItem); }
        public void Remove(ViewItem viewItem) { Items.Remove(viewItem); }
        public void RemoveDocuments() { Items.RemoveAll(i => i is DocumentItem); }
    }

    public class PanelsTests : IDisposable
    {
        /// <summary>
        /// Created right away, so each test has an existing empty folder, which Dispose deletes
        /// with its contents.
        /// </summary>
        private readonly string m_Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        private readonly UnityContainerFacade m_Container = new UnityContainerFacade(new UnityContainer());

        public void Dispose()
        {
            Directory.Delete(m_Folder, true);
        }

        [Fact]
        public void SavingWritesTheNamesAndNeverOverwrites()
        {
            var box = new AnsweringMessageBox();
            // The presenter resolves IMessageBox through the facade's Unity container, so
            // registering there reaches it.
            m_Container.Resolve<IUnityContainer>().RegisterInstance<IMessageBox>(box);
            var model = new SecondTabPresentationModel(new StandInSecondTabView(), m_Container)
            {
                FileName = Path.Combine(m_Folder, "person"),
                FirstName = "Ada",
                LastName = "Lovelace"
            };

            // FileName has no extension; the save writes person.txt, the path checked next.
            model.SaveFileCommand.Execute(null);
            var file = Path.Combine(m_Folder, "person.txt");
            Assert.Equal(new[] { "First name: Ada", "Last name: Lovelace" }, File.ReadAllLines(file));
            // The first save writes without asking anything, so Asked still holds its default.
            Assert.Equal(default(MessageBoxViewButtons), box.Asked);

            model.FirstName = "Grace";
            model.SaveFileCommand.Execute(null);
            // The file still says Ada: the second save does not overwrite it and shows an OK box
            // instead.
            Assert.Equal("First name: Ada", File.ReadAllLines(file)[0]);
            Assert.Equal(MessageBoxViewButtons.OK, box.Asked);
        }

        [Fact]
        public void OpenAndDisplayShowsTheChosenFileAsADocument()
        {
            var file = Path.Combine(m_Folder, "notes.txt");
            File.WriteAllText(file, "line one\nline two");
            // The presenter gets its content view from the container, so this registration decides
            // the view it builds.
            m_Container.Register<IFileContentView, StandInFileContentView>();
            var dialogs = new AnsweringDialogController();
            var workbench = new RecordingWorkbench();
            var model = new FirstTabPresentationModel(new StandInFirstTabView(), m_Container, dialogs, workbench);

            model.OpenAndDisplayFileCommand.Execute(null);
            // A cancelled dialog adds nothing to the workbench.
            Assert.Empty(workbench.Items);

            dialogs.File = file;
            // Another program holds the file open for writing.
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                model.OpenAndDisplayFileCommand.Execute(null);

            // The document still appears, so the presenter reads the file with sharing that
            // tolerates the open read-write stream.
            var document = Assert.IsType<DocumentItem>(Assert.Single(workbench.Items));
            Assert.Equal(file, model.FileName);
            // Only the end of the name is fixed: a space, a dash, a space and the full path.
            Assert.EndsWith(" - " + file, document.Name);
            // Visual is the view resolved from the container, and the model it was given holds the
            // file's text unchanged.
            Assert.Equal("line one\nline two", ((StandInFileContentView)document.Visual).Shown.Text);
        }
    }
}
