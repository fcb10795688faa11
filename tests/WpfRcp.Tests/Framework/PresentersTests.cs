/*
 * Drives the view presenters against hand-written views that record what is done to them, so each
 * presenter can be checked without opening a window. In the message box tests the view's
 * ShowDialog presses a chosen command, or none to act as a box closed from its title bar. The
 * options test answers the restore question through an IMessageBox registered in a Unity
 * container. The about box test follows the Top, Shown and closed counts of two views while
 * commands and title-bar closes interleave. The jobs and logger tests call commands directly and
 * read back job state and log entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CommonServiceLocator;
using Microsoft.Practices.Composite.Events;
using Unity;
using WpfRcp.Core.Services;
using WpfRcp.Core.Threading;
using WpfRcp.Core.Views;
using WpfRcp.Services;
using WpfRcp.Views;
using WpfRcp.Views.Presenters;
using Xunit;

namespace WpfRcp.Tests.Framework
{
    /// <summary>Presses a button of the box while it is shown, or closes it when told none.</summary>
    public class StandInMessageBoxView : IMessageBoxView
    {
        /// <summary>
        /// When set, picks the command that ShowDialog executes, as a button press; when null,
        /// ShowDialog returns without pressing anything, as a box closed from its title bar.
        /// </summary>
        public Func<MessageBoxViewPresentationModel, Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>> Press;
        /// <summary>
        /// Every image key the presenter sets, in order, across all Show calls on this view;
        /// nothing here clears it.
        /// </summary>
        public readonly List<string> Images = new List<string>();
        public object Owner;

        public MessageBoxViewPresentationModel PresentationModel { get; set; }
        /// <summary>
        /// Write-only: the owner the presenter hands over is kept in Owner so tests can check which
        /// window the box was given.
        /// </summary>
        public object ViewOwner { set { Owner = value; } }
        public void SetImage(string key) { Images.Add(key); }
        public void Close() { }

        public bool? ShowDialog()
        {
            // The pressed command runs inside ShowDialog, so its effect on the presentation model
            // is already in place when Show finishes.
            if (Press != null)
                Press(PresentationModel).Execute(null);
            return null;
        }
    }

    public class MessageBoxTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these are fresh per test but shared by
        /// every Show call inside one test.
        /// </summary>
        private readonly StandInMessageBoxView m_View = new StandInMessageBoxView();
        private readonly StandInShell m_Shell = new StandInShell();
        private readonly MessageBoxViewPresentationModel m_Box;

        public MessageBoxTests()
        {
            // The shell passed here is the owner the view gets whenever Show is called without an
            // owner.
            m_Box = new MessageBoxViewPresentationModel(m_View, m_Shell, null);
        }

        private bool[] Buttons()
        {
            // Visibility flags in the fixed order OK, Yes, No, Cancel, matching the expected
            // arrays below.
            return new[] { m_Box.ButtonOkVisible, m_Box.ButtonYesVisible, m_Box.ButtonNoVisible, m_Box.ButtonCancelVisible };
        }

        [Fact]
        public void EachButtonSetShowsItsButtonsAndClosingGivesItsDefault()
        {
            // The view presses nothing, so each call shows what closing returns: None for OK
            // alone, Cancel whenever a Cancel button exists, otherwise No.
            Assert.Equal(MessageBoxViewResult.None, m_Box.Show("t", "m", MessageBoxViewButtons.OK));
            Assert.Equal(new[] { true, false, false, false }, Buttons());
            Assert.Equal(MessageBoxViewResult.Cancel, m_Box.Show("t", "m", MessageBoxViewButtons.OKCancel));
            Assert.Equal(new[] { true, false, false, true }, Buttons());
            Assert.Equal(MessageBoxViewResult.No, m_Box.Show("t", "m", MessageBoxViewButtons.YesNo));
            Assert.Equal(new[] { false, true, true, false }, Buttons());
            Assert.Equal(MessageBoxViewResult.Cancel, m_Box.Show("t", "m", MessageBoxViewButtons.YesNoCancel));
            Assert.Equal(new[] { false, true, true, true }, Buttons());
            // None of these calls passes an owner, so the shell given to the constructor must have
            // been used.
            Assert.Same(m_Shell, m_View.Owner);
        }

        [Fact]
        public void ThePressedButtonIsTheResult()
        {
            // Selects the Yes command from the model the view holds, so ShowDialog presses it as a
            // user would.
            m_View.Press = box => box.YesCommand;
            Assert.Equal(MessageBoxViewResult.Yes, m_Box.Show("t", "m", MessageBoxViewButtons.YesNo, MessageBoxViewIcons.Question));
            m_View.Press = box => box.OkCommand;
            var owner = new object();
            Assert.Equal(MessageBoxViewResult.OK, m_Box.Show(owner, "t", "m", MessageBoxViewButtons.OK, MessageBoxViewIcons.Done));
            Assert.Same(owner, m_View.Owner);
            Assert.Equal("m", m_Box.Message);
            // The view's list is not cleared between calls, so this is the combined sequence of
            // keys from both Show calls.
            Assert.Equal(new[] { "InfoIcon", "HelpIcon", "AcceptIcon" }, m_View.Images);
        }
    }

    public class StandInOptionsView : StandInView, IApplicationOptionsView
    {
        public ApplicationOptionsViewPresentationModel PresentationModel { get; set; }
    }

    /// <summary>A message box that answers as told.</summary>
    public class AnsweringMessageBox : IMessageBox
    {
        /// <summary>
        /// Returned by every Show overload; Asked records the buttons of the last overload that
        /// takes them and keeps its default if only the two-argument Show is called.
        /// </summary>
        public MessageBoxViewResult Answer;
        public MessageBoxViewButtons Asked;

        public MessageBoxViewResult Show(string title, string message) { return Answer; }
        public MessageBoxViewResult Show(string title, string message, MessageBoxViewButtons buttons) { Asked = buttons; return Answer; }
        public MessageBoxViewResult Show(string title, string message, MessageBoxViewButtons buttons, MessageBoxViewIcons icons) { Asked = buttons; return Answer; }
        public MessageBoxViewResult Show(object owner, string title, string message, MessageBoxViewButtons buttons) { Asked = buttons; return Answer; }
        public MessageBoxViewResult Show(object owner, string title, string message, MessageBoxViewButtons buttons, MessageBoxViewIcons icons) { Asked = buttons; return Answer; }
    }

    public class ApplicationOptionsTests
    {
        [Theory]
        [InlineData(MessageBoxViewResult.Yes, false)]
        [InlineData(MessageBoxViewResult.No, true)]
        public void RestoreDefaultsAsksAndRestoresOnlyOnYes(MessageBoxViewResult answer, bool kept)
        {
            // UseThreadPool starts true, which differs from the value a restore sets, so a restore
            // is visible.
            var settings = new ApplicationSettings { UseThreadPool = true };
            var box = new AnsweringMessageBox { Answer = answer };
            var container = new UnityContainer();
            // The presenter reaches its message box by resolving IMessageBox through the adapter,
            // so this instance is the one it asks.
            container.RegisterInstance<IMessageBox>(box);
            var view = new StandInOptionsView();
            var model = new ApplicationOptionsViewPresentationModel(view, new StandInShell(), null, settings,
                new Caliburn.Unity.UnityAdapter(container));

            model.RestoreDefaultsCommand.Execute(null);

            Assert.Equal(MessageBoxViewButtons.YesNo, box.Asked);
            // Answering Yes restores defaults and turns UseThreadPool off; answering No leaves it
            // true.
            Assert.Equal(kept, settings.UseThreadPool);
            model.CloseCommand.Execute(null);
            // CloseCommand closes the view exactly once.
            Assert.Equal(1, view.ClosedCount);
        }
    }

    public class StandInAboutView : StandInView, IAboutView
    {
        public AboutViewPresentationModel PresentationModel { get; set; }
        public double ActualHeight { get; set; }
        public double ActualWidth { get; set; }
    }

    public class StandInModulesInfoView : StandInView, IModulesInfoView
    {
        public ModulesInfoPresentationModel PresentationModel { get; set; }
        public double ActualHeight { get; set; }
        public double ActualWidth { get; set; }
    }

    public class AboutBoxTests
    {
        [Fact]
        public void TheVersionStringNamesTheVersionAndTheBitness()
        {
            var view = new StandInAboutView();
            var model = new AboutViewPresentationModel(view, new StandInShell(), new UnityContainer(), new EventAggregator(), null);

            // The expected version comes from the same assembly that holds the presenter.
            var version = typeof(AboutViewPresentationModel).Assembly.GetName().Version.ToString();
            Assert.Contains(version, model.VersionString);
            // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so the string must name
            // the bitness of the running test process.
            Assert.Contains(IntPtr.Size == 4 ? "32" : "64", model.VersionString);
            // The constructor hands itself to the view as its presentation model.
            Assert.Same(model, view.PresentationModel);
        }

        [Fact]
        public void TheModulesListIsPlacedBelowTheAboutBoxAndClosesWithIt()
        {
            // Top 100 is the place the about box must return to whenever the list goes away.
            var about = new StandInAboutView { Top = 100, ActualHeight = 300 };
            var list = new StandInModulesInfoView { ActualHeight = 200 };
            var container = new UnityContainer();
            // Registering an instance makes every open resolve this same list model and view, so
            // Shown and ClosedCount add up across opens.
            container.RegisterInstance(new ModulesInfoPresentationModel(list));
            var model = new AboutViewPresentationModel(about, new StandInShell(), container, new EventAggregator(), null);

            model.OpenModuleInfoCommand.Execute(null);
            // The second open while the list is already up does nothing: Shown stays 1.
            model.OpenModuleInfoCommand.Execute(null);
            Assert.Equal(0, about.Top);
            // 310 puts the list 10 below the about box's bottom, which is now at 0 + 300.
            Assert.Equal(310, list.Top);
            Assert.Equal(1, list.Shown);
            Assert.Same(about, list.Owner);

            // Closing the about box through the command also closes the list and puts the about
            // box back at 100.
            model.CloseCommand.Execute(null);
            Assert.Equal(100, about.Top);
            Assert.Equal(1, list.ClosedCount);
            Assert.Equal(1, about.ClosedCount);

            // Closed by its title bar, the about box ends the same way, so the list opens again.
            model.OpenModuleInfoCommand.Execute(null);
            about.Close();
            Assert.Equal(100, about.Top);
            // Shown 2 shows the earlier close left the presenter free to open the list again.
            Assert.Equal(2, list.Shown);
            Assert.Equal(2, list.ClosedCount);

            // Closed by its own title bar, the list puts the about box back, and Modules opens it again.
            model.OpenModuleInfoCommand.Execute(null);
            list.Close();
            Assert.Equal(100, about.Top);
            model.OpenModuleInfoCommand.Execute(null);
            // The list opened once more before this call, so Shown reaches 4, and each open moves
            // the about box back to 0.
            Assert.Equal(4, list.Shown);
            Assert.Equal(0, about.Top);
        }
    }

    public class StandInJobsView : IJobsView
    {
        public JobsViewPresentationModel PresentationModel { get; set; }
    }

    public class StandInLoggerView : ILoggerView
    {
        public LoggerViewPresentationModel PresentationModel { get; set; }
    }

    public class LogEntry : ILogEntry
    {
        public string Message { get; set; }
        public string Domain { get; set; }
        public string ThreadName { get; set; }
        public DateTime TimeStamp { get; set; }
    }

    public class LogAndJobsViewTests
    {
        [Fact]
        public void TheJobsViewCancelsAJob()
        {
            var model = new JobsViewPresentationModel(new StandInJobsView(), null);
            var job = new Job(state => { }, "work", new JobOptions(true, true));

            // A null parameter is ignored without throwing; only the Job argument gets canceled.
            model.CancelOperationCommand.Execute(null);
            model.CancelOperationCommand.Execute(job);

            Assert.Equal(JobState.Canceled, job.State);
            // A canceled job does not do its work: Run returns null and the state stays Canceled.
            Assert.Null(job.Run());
            Assert.Equal(JobState.Canceled, job.State);
        }

        [Fact]
        public void TheLoggerViewListsTheLogAndItsClearEmptiesIt()
        {
            var logManager = new LogManager();
            // The model is built before any entries exist, so it must show entries added to the
            // LogManager afterwards, in the order added.
            var model = new LoggerViewPresentationModel(new StandInLoggerView(), null, logManager);
            logManager.AddEntry(new LogEntry { Message = "one" });
            logManager.AddEntry(new LogEntry { Message = "two" });
            Assert.Equal(new[] { "one", "two" }, model.ReadOnlyLogEntries.Select(e => e.Message));

            // Clearing through the model empties the same entries the model lists.
            model.ClearLogCommand.Execute(null);

            Assert.Empty(model.ReadOnlyLogEntries);
        }
    }
}
