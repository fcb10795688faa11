/*
 * Unit tests of the core: module start-up order and module info, the progress view presentation
 * model, jobs run through a configurable executor, string path parsing, and presenter change
 * notices. Small recording types take the place of collaborators: they count calls or fix results
 * so that each assertion can read what the code under test did. The tests for jobs and for
 * presenters check state right after the call, which works because the executor in use runs work
 * on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Presentation.Regions;
using Microsoft.Practices.Composite.Regions;
using WpfRcp.Core.Common;
using WpfRcp.Core.Globals;
using WpfRcp.Core.Services;
using WpfRcp.Core.Services.Status;
using WpfRcp.Core.Views;
using WpfRcp.Core.Views.Presenters;
using Xunit;

namespace WpfRcp.Tests.Core
{
    /// <summary>
    /// Logs the name of each hook to Calls in call order. Load sets what LoadModule returns, so a
    /// test can stop initialization at the first step.
    /// </summary>
    public class RecordingModule : ModuleBase
    {
        public readonly List<string> Calls = new List<string>();
        public bool Load = true;

        public RecordingModule(IContainerFacade container) : base(container)
        {
        }

        protected override bool LoadModule() { Calls.Add("LoadModule"); return Load; }
        protected override void PreInit() { Calls.Add("PreInit"); }
        protected override void RegisterServices() { Calls.Add("RegisterServices"); }
        protected override void RegisterViews() { Calls.Add("RegisterViews"); }
        protected override void RegisterMenus() { Calls.Add("RegisterMenus"); }
        protected override void PostInit() { Calls.Add("PostInit"); }

        protected override ModuleInfoItem GetModuleInfo()
        {
            Calls.Add("GetModuleInfo");
            return new ModuleInfoItem { Name = "Recording" };
        }
    }

    public class ModuleBaseTests
    {
        private readonly EventAggregator m_Events = new EventAggregator();
        private readonly RecordingRegionManager m_Regions = new RecordingRegionManager();

        /// <summary>
        /// xUnit makes a new test class instance for each test, so every module shares that test's
        /// own aggregator and region manager, and events published on m_Events reach it.
        /// </summary>
        private RecordingModule CreateModule()
        {
            return new RecordingModule(new FixedContainer().With<IEventAggregator>(m_Events).With<IRegionManager>(m_Regions));
        }

        [Fact]
        public void InitializeRunsTheHooksInOrderAndRegistersTheModuleInfo()
        {
            var module = CreateModule();
            ((IModule)module).Initialize();

            // The expected order puts GetModuleInfo after all the register hooks and just before
            // PostInit.
            Assert.Equal(new[] { "LoadModule", "PreInit", "RegisterServices", "RegisterViews", "RegisterMenus", "GetModuleInfo", "PostInit" },
                module.Calls);
            // Exactly one registration is expected, under ModulesInfoRegion, whose delegate yields
            // the ModuleInfoItem named "Recording".
            var registration = Assert.Single(m_Regions.Registered);
            Assert.Equal(RegionNames.ModulesInfoRegion, registration.Key);
            Assert.Equal("Recording", ((ModuleInfoItem)registration.Value()).Name);
        }

        [Fact]
        public void AModuleThatDoesNotLoadRunsNoHook()
        {
            var module = CreateModule();
            module.Load = false;
            ((IModule)module).Initialize();

            // A false result from LoadModule ends Initialize at once, with no other hook called
            // and nothing registered.
            Assert.Equal(new[] { "LoadModule" }, module.Calls);
            Assert.Empty(m_Regions.Registered);
        }

        [Fact]
        public void ALanguageChangeReplacesTheModuleInfo()
        {
            var module = CreateModule();
            // Initialize is never called, yet the test expects this change to call GetModuleInfo
            // once and register its result, so the module listens from construction on.
            m_Events.GetEvent<LanguageChangedEvent>().Publish(new CultureInfo("de-DE"));

            Assert.Equal(new[] { "GetModuleInfo" }, module.Calls);
            var registration = Assert.Single(m_Regions.Registered);

            // Once the region shows the item, later changes swap it for the new one.
            var region = new Region { Name = RegionNames.ModulesInfoRegion };
            region.Add(registration.Value());
            m_Regions.Regions.Add(region);
            m_Events.GetEvent<LanguageChangedEvent>().Publish(new CultureInfo("fr-FR"));
            // After two more changes the test expects still one registration, and a region whose
            // only view is the object that registration's delegate now gives.
            m_Events.GetEvent<LanguageChangedEvent>().Publish(new CultureInfo("de-DE"));

            Assert.Single(m_Regions.Registered);
            Assert.Same(registration.Value(), Assert.Single(region.Views));
        }
    }

    /// <summary>
    /// Counts Cancel and SendToBackground calls. The flags are only what the test sets; Cancel does
    /// not clear Cancelable.
    /// </summary>
    public class StandInMonitor : ISimpleRcpStatusMonitor
    {
        public int Cancels;
        public int SentToBackground;

        public string TaskName { get; set; }
        public string SubtaskName { get; set; }
        public bool Cancelable { get; set; }
        public bool Backgroundable { get; set; }
        public void Cancel() { Cancels++; }
        public void SendToBackground() { SentToBackground++; }
        public void Dispose() { }
    }

    /// <summary>
    /// ShowDialog always returns true and Close only records Closed, so the model's dialog results
    /// can be checked without a window.
    /// </summary>
    public class StandInProgressView : IWindowedProgressView
    {
        public ProgressViewPresentationModel PresentationModel { get; set; }
        public object OwnerView { get; set; }
        public bool Closed;
        public void Show() { }
        public bool? ShowDialog() { return true; }
        public void Close() { Closed = true; }
    }

    /// <summary>
    /// Lacks the windowed interface, which the dialog test uses to provoke the refusal.
    /// </summary>
    public class PlainProgressView : IProgressView
    {
        public ProgressViewPresentationModel PresentationModel { get; set; }
    }

    public class ProgressViewPresentationModelTests
    {
        [Fact]
        public void CommandsFollowTheMonitor()
        {
            var model = new ProgressViewPresentationModel(new PlainProgressView());
            // With no monitor set, neither command can execute.
            Assert.False(model.CancelCommand.CanExecute(null));
            Assert.False(model.SendToBackgroundCommand.CanExecute(null));

            var changes = 0;
            model.CancelCommand.CanExecuteChanged += (s, e) => changes++;
            var monitor = new StandInMonitor { Cancelable = true, Backgroundable = true };
            model.Monitor = monitor;
            // Setting Monitor is expected to raise CanExecuteChanged on CancelCommand exactly
            // once.
            Assert.Equal(1, changes);
            Assert.True(model.CancelCommand.CanExecute(null));

            model.SendToBackgroundCommand.Execute(null);
            model.SendToBackgroundCommand.Execute(null);
            Assert.Equal(2, monitor.SentToBackground);
            // Sending to background can be repeated and stays enabled.
            Assert.True(model.SendToBackgroundCommand.CanExecute(null));

            model.CancelCommand.Execute(null);
            Assert.Equal(1, monitor.Cancels);
            // After one cancel the command is disabled, although the monitor still reports
            // Cancelable, so the model itself remembers the cancel.
            Assert.False(model.CancelCommand.CanExecute(null));

            model.Monitor = new StandInMonitor { Cancelable = false, Backgroundable = false };
            // A new monitor's flags replace the old ones.
            Assert.False(model.SendToBackgroundCommand.CanExecute(null));
        }

        [Fact]
        public void DialogsNeedAWindowAndDisposeClosesIt()
        {
            // A view that is not an IWindowedProgressView cannot show a dialog.
            Assert.Throws<InvalidOperationException>(() => new ProgressViewPresentationModel(new PlainProgressView()).ShowDialog());

            var view = new StandInProgressView();
            var model = new ProgressViewPresentationModel(view);
            // The constructor hands itself to the view.
            Assert.Same(model, view.PresentationModel);
            Assert.True(model.ShowDialog());

            model.Dispose();
            Assert.True(view.Closed);
            // After Dispose the view is closed, and ShowDialog returns false instead of throwing.
            Assert.False(model.ShowDialog());
        }
    }

    /// <summary>
    /// Runs work synchronously on the caller's thread and counts runs, so a job's state is final
    /// when RunAsync returns.
    /// </summary>
    public class InlineExecutor : WpfRcp.Core.Threading.IAsyncExecutor
    {
        public int Runs;

        public void Execute(Action work)
        {
            Runs++;
            work();
        }
    }

    public class JobTests
    {
        [Fact]
        public void JobsRunThroughTheConfiguredExecutorAndEndInTheirState()
        {
            var executor = new InlineExecutor();
            // The executor is a static setting, so the finally block puts back a
            // DelegateBasedAsyncExecutor to keep other tests unaffected.
            WpfRcp.Core.Threading.JobConfigurator.SetExecutor(executor);
            try
            {
                var done = new WpfRcp.Core.Threading.Job(state => { }, "done", new WpfRcp.Core.Threading.JobOptions(true, true));
                done.RunAsync();
                Assert.Equal(WpfRcp.Core.Threading.JobState.Completed, done.State);
                // A finished job cannot be run again.
                Assert.Throws<InvalidOperationException>(() => done.RunAsync());

                // The exception ends in the Error state and does not reach the caller of RunAsync.
                var failing = new WpfRcp.Core.Threading.Job(state => { throw new InvalidOperationException(); }, "failing", null);
                failing.RunAsync();
                Assert.Equal(WpfRcp.Core.Threading.JobState.Error, failing.State);

                WpfRcp.Core.Threading.Job cancelled = null;
                // The lambda captures the variable, which is assigned before the job runs; Cancel
                // from inside the work ends in Canceled.
                cancelled = new WpfRcp.Core.Threading.Job(state => cancelled.Cancel(), "cancelled", null);
                cancelled.RunAsync();
                Assert.Equal(WpfRcp.Core.Threading.JobState.Canceled, cancelled.State);
                // Three runs, not four: the rejected second RunAsync never reached the executor.
                Assert.Equal(3, executor.Runs);
            }
            finally
            {
                WpfRcp.Core.Threading.JobConfigurator.SetExecutor(new WpfRcp.Core.Threading.DelegateBasedAsyncExecutor());
            }
        }
    }

    public class StringPathTests
    {
        [Fact]
        public void APathGivesItsParentAndSubPaths()
        {
            var path = new StringPath("menu://file.recent.first");
            Assert.Equal("menu", path.Protocol);
            Assert.False(path.IsRoot);
            Assert.Equal(3, path.PathSegments);
            Assert.Equal("menu://file.recent", path.ParentPath);
            // SubPaths lists the proper prefixes from the shortest and leaves out the path itself;
            // equality compares values.
            Assert.Equal(new[] { "menu://file", "menu://file.recent" }, path.SubPaths);
            Assert.Equal(new StringPath("menu://file.recent.first"), path);

            var root = new StringPath("menu://file");
            // A single segment makes a root, with a null parent and no subpaths.
            Assert.True(root.IsRoot);
            Assert.Null(root.ParentPath);
            Assert.Empty(root.SubPaths);
        }

        [Fact]
        public void ABadPathIsRejected()
        {
            Assert.Throws<ArgumentNullException>(() => new StringPath(null));
            // A missing protocol, a space and an empty segment between two dots are each rejected.
            Assert.Throws<ArgumentException>(() => new StringPath("file.recent"));
            Assert.Throws<ArgumentException>(() => new StringPath("menu://file recent"));
            Assert.Throws<ArgumentException>(() => new StringPath("menu://file..recent"));
        }
    }

    /// <summary>
    /// The Title setter ignores its value and only raises a change whose name is read from the
    /// lambda; Initialize counts its calls.
    /// </summary>
    public class TitledPresenter : PresenterBase<object>
    {
        public int Initialized;

        public string Title
        {
            get { return "t"; }
            set { OnPropertyChanged<TitledPresenter>(p => p.Title); }
        }

        protected override void Initialize()
        {
            Initialized++;
        }
    }

    public class PresenterBaseTests
    {
        [Fact]
        public void PropertyChangedCarriesTheNameOfTheLambdasProperty()
        {
            var presenter = new TitledPresenter();
            var names = new List<string>();
            presenter.PropertyChanged += (s, e) => names.Add(e.PropertyName);

            presenter.Title = "x";
            // Setting View is expected to raise "View" and call Initialize once.
            presenter.View = new object();

            Assert.Equal(new[] { "Title", "View" }, names);
            Assert.Equal(1, presenter.Initialized);
            // View can be set only once.
            Assert.Throws<InvalidOperationException>(() => presenter.View = new object());
        }
    }
}
