/*
 * Exercises core services directly, each test building its own instances with no shared container.
 * The settings tests round-trip values through a file in a fresh temporary folder and remove that
 * folder afterwards. The registry and action tests check lookup, invocation and refusal rules, and
 * the container test checks which lifetimes share an instance. The language test changes process
 * and thread cultures and undoes them in a finally block so later tests start from the runner's
 * culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Unity;
using WpfRcp.Core.Globals;
using WpfRcp.Core.Services;
using WpfRcp.Core.Views;
using WpfRcp.Services;
using WpfRcp.Services.Commands;
using Xunit;

namespace WpfRcp.Tests.Framework
{
    /// <summary>
    /// Marked serializable because the settings service saves registered settings classes and reads
    /// them back.
    /// </summary>
    [Serializable]
    public class GridSettings
    {
        public int Columns;
    }

    public class SettingsServiceTests : IDisposable
    {
        /// <summary>
        /// A file inside a new Guid-named folder that does not exist yet, so saving must also
        /// create the folder; each test instance gets its own folder.
        /// </summary>
        private readonly string m_File = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + Path.DirectorySeparatorChar.ToString() + "settings.xml");

        public void Dispose()
        {
            // The folder exists only if a test saved, so it is checked before it is deleted with
            // all its contents.
            if (Directory.Exists(Path.GetDirectoryName(m_File)))
                Directory.Delete(Path.GetDirectoryName(m_File), true);
        }

        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            // The file does not exist yet here, and constructing the service still succeeds.
            var service = new SettingsService(m_File);
            service.Settings.IsHeaderVisible = false;
            service.Settings.ThreadPoolSize = 7;
            service.Settings.CurrentCulture = new CultureInfo("de-DE");
            service.Settings.NoSplash = true;
            service.SetGenericValue("answer", 42);
            // RegisterSettingsClass returns the live instance, so setting Columns on it is what
            // gets saved.
            service.RegisterSettingsClass<GridSettings>().Columns = 3;
            var shellSettings = service.GetViewSettings<ViewSettings>(typeof(StandInShell));
            shellSettings.Width = 640;
            // IsNew marks view settings that were not loaded from the file.
            Assert.True(shellSettings.IsNew);
            // The generic overload returns the same instance as the Type overload for the same
            // view type.
            Assert.Same(shellSettings, service.GetViewSettings<StandInShell, ViewSettings>());
            service.Save();

            var loaded = new SettingsService(m_File);
            Assert.False(loaded.Settings.IsHeaderVisible);
            Assert.Equal(7, loaded.Settings.ThreadPoolSize);
            Assert.Equal("de-DE", loaded.Settings.CurrentCulture.Name);
            // NoSplash was set to true before saving but comes back false, so it is not kept in
            // the file.
            Assert.False(loaded.Settings.NoSplash);
            Assert.Equal(42, loaded.GetGenericValue<int>("answer"));
            // An absent key gives default(int), which is 0, rather than an exception.
            Assert.Equal(0, loaded.GetGenericValue<int>("missing"));
            Assert.Equal(3, loaded.RegisterSettingsClass<GridSettings>().Columns);

            var loadedShell = loaded.GetViewSettings<ViewSettings>(typeof(StandInShell));
            Assert.False(loadedShell.IsNew);
            Assert.Equal(640, loadedShell.Width);
            // A view type that was never saved still gets settings, marked new.
            Assert.True(loaded.GetViewSettings<ViewSettings>(typeof(StandInView)).IsNew);
        }

        [Fact]
        public void RestoreDefaultsKeepsGenericValuesAndAnnounces()
        {
            // No save happens in this test, so the file's folder is never created.
            var settings = new SettingsService(m_File).Settings;
            var changed = new List<string>();
            ((System.ComponentModel.INotifyPropertyChanged)settings).PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            var restored = 0;
            settings.DefaultsRestored += (s, e) => restored++;
            settings.UseThreadPool = true;
            // Generic is indexed like a dictionary; this value must survive the restore.
            settings.Generic["kept"] = "yes";

            settings.RestoreDefaults();

            Assert.False(settings.UseThreadPool);
            // Restoring resets the named settings but leaves Generic values alone.
            Assert.Equal("yes", settings.Generic["kept"]);
            // DefaultsRestored fires exactly once for one RestoreDefaults call.
            Assert.Equal(1, restored);
            Assert.Contains("UseThreadPool", changed);
        }
    }

    public class CommandLineParserTests
    {
        [Fact]
        public void TheNoSplashSwitchIsRead()
        {
            var settings = new ApplicationSettings();
            new CommandLineParser(settings).Parse(new[] { "file.txt", "nosplash" });
            // The plain word without a slash does not set the flag; only the slash form in the
            // next call does.
            Assert.False(settings.NoSplash);

            new CommandLineParser(settings).Parse(new[] { "file.txt", "/NoSplash" });
            Assert.True(settings.NoSplash);
        }
    }

    /// <summary>
    /// The menu registry is left out: its tabs and items carry WPF visuals in their contracts.
    /// </summary>
    public class ActionRegistryTests
    {
        /// <summary>
        /// One shared command object, so Assert.Same can show a descriptor keeps the exact instance
        /// passed in.
        /// </summary>
        private static readonly DelegateCommand<object> Command = new DelegateCommand<object>(p => { });

        [Fact]
        public void CommandsAreRegisteredInTheirCategoryAndFoundByName()
        {
            var actions = new ActionRegistry();
            var category = actions.RegisterCommandCategory("Core");
            // Registering an existing category returns the one already there instead of making a
            // second.
            Assert.Same(category, actions.RegisterCommandCategory("Core"));
            var open = actions.RegisterCommand("Open", "Core", Command);

            Assert.Same(open, actions.CommandDescriptors["Open"]);
            Assert.Same(category, open.Category);
            Assert.Same(Command, open.Command);
            Assert.True(actions.CommandCategories.ContainsItemWithName("Core"));
        }

        [Fact]
        public void UnknownCategoriesAndTakenNamesAreRefused()
        {
            var actions = new ActionRegistry();
            // A command can only go into a category that is already registered.
            Assert.Throws<ArgumentException>(() => actions.RegisterCommand("Open", "Missing", Command));
            actions.RegisterCommandCategory("Core");
            actions.RegisterCommand("Open", "Core", Command);
            Assert.Throws<ArgumentException>(() => actions.RegisterCommand("Open", "Core", Command));
            // The indexer throws ArgumentException for an unknown name instead of returning null.
            Assert.Throws<ArgumentException>(() => actions.CommandDescriptors["Close"]);
        }
    }

    public class ActionServiceTests
    {
        [Fact]
        public void AnActionRunsWhenItsCheckPassesAndItsAlternativeOtherwise()
        {
            var service = new ActionService();
            var alternatives = new List<object>();
            // The check receives the check parameter; when it fails, the alternative receives the
            // alternative parameter.
            service.RegisterAction("add", new Func<int, int, int>((a, b) => a + b), p => (bool)p, alternatives.Add);

            // Arguments are key, check parameter, alternative parameter, then the delegate's own
            // arguments, so the result is 2 + 3 = 5.
            Assert.Equal(5, service.FullExplicitInvokeAction("add", true, "unused", 2, 3));
            // When the check fails the result is null and only the alternative runs.
            Assert.Null(service.FullExplicitInvokeAction("add", false, "refused", 2, 3));
            Assert.Equal(new object[] { "refused" }, alternatives);

            service.RegisterAction("twice", new Func<int, int>(a => a * 2));
            // Registered without a check or alternative, the action simply runs: 4 * 2 = 8.
            Assert.Equal(8, service.ExplicitInvokeAction("twice", 4));
        }

        [Fact]
        public void ACommandActionIsExecutedWithTheCheckParameter()
        {
            var service = new ActionService();
            var executed = new List<object>();
            var alternatives = new List<object>();
            // The command's own CanExecute serves as the check.
            service.RegisterAction("save", new DelegateCommand<object>(executed.Add, p => p != null), alternatives.Add);

            // The second argument goes to CanExecute and, when it passes, to Execute; the third
            // reaches the alternative only when CanExecute returns false.
            service.InvokeAction("save", "doc", null);
            service.InvokeAction("save", null, "why");

            Assert.Equal(new object[] { "doc" }, executed);
            Assert.Equal(new object[] { "why" }, alternatives);
        }

        [Fact]
        public void UnknownAndTakenKeysAreRefused()
        {
            var service = new ActionService();
            Assert.Throws<ArgumentException>(() => service.ExplicitInvokeAction("missing"));
            service.RegisterAction("a", new Action(() => { }));
            // Keys are unique: a second registration under the same key throws.
            Assert.Throws<ArgumentException>(() => service.RegisterAction("a", new Action(() => { })));
        }
    }

    public class UnityContainerFacadeTests
    {
        public interface IClock { }
        public class Clock : IClock { }
        /// <summary>
        /// Alarm takes an IClock through its constructor, so resolving it shows which IClock
        /// instance injection supplies.
        /// </summary>
        public class Alarm { public Alarm(IClock clock) { Clock = clock; } public IClock Clock; }

        [Fact]
        public void LifetimePoliciesGiveSharedOrNewInstances()
        {
            var facade = new UnityContainerFacade(new UnityContainer());
            facade.Register<IClock, Clock>(LifetimePolicy.Singleton);
            Assert.Same(facade.Resolve<IClock>(), facade.Resolve<IClock>());
            // The singleton is also what constructor injection hands to Alarm.
            Assert.Same(facade.Resolve<IClock>(), facade.Resolve<Alarm>().Clock);

            // Registering again replaces the earlier lifetime; with no policy each Resolve gives a
            // new object.
            facade.Register<IClock, Clock>();
            Assert.NotSame(facade.Resolve<IClock>(), facade.Resolve<IClock>());

            facade.Register<IClock, Clock>(LifetimePolicy.PerThread);
            var first = facade.Resolve<IClock>();
            IClock other = null;
            // Resolving on another thread must give a different instance, while the test thread
            // keeps its own.
            var thread = new Thread(() => other = facade.Resolve<IClock>());
            thread.Start();
            // Join makes sure other is assigned before the asserts read it.
            thread.Join();
            Assert.Same(first, facade.Resolve<IClock>());
            Assert.NotSame(first, other);
        }
    }

    public class LanguageServiceTests
    {
        [Fact]
        public void SettingOrRestoringTheLanguageSetsTheCulturesAndPublishesIt()
        {
            var events = new EventAggregator();
            var settings = new ApplicationSettings();
            var published = new List<CultureInfo>();
            // PublisherThread runs the handler on the publishing thread, so published is filled
            // before the setter returns; true keeps a strong reference to the Add delegate so it
            // is not collected.
            events.GetEvent<LanguageChangedEvent>().Subscribe(published.Add, Microsoft.Practices.Composite.Presentation.Events.ThreadOption.PublisherThread, true);
            // The culture the test run started in, which RestoreDefaults is expected to bring back
            // and the finally block puts back.
            var previous = Thread.CurrentThread.CurrentUICulture;
            try
            {
                var service = new LanguageService(events, settings);
                var german = new CultureInfo("de-DE");
                service.CurrentCulture = german;

                Assert.Equal(german, service.CurrentCulture);
                Assert.Equal(german, Thread.CurrentThread.CurrentCulture);
                // The thread culture, the UI culture manager and the saved setting all follow the
                // new culture.
                Assert.Equal(german, WpfRcp.Core.Common.Localization.CultureManager.UICulture);
                Assert.Equal("de-DE", settings.CurrentCulture.Name);
                Assert.Equal(new[] { german }, published);
                Assert.Contains(new CultureInfo("en-US"), service.SupportedLanguages);

                // Restored defaults bring back the language the program started in, for the box too.
                var changed = new List<string>();
                service.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
                // Restoring the settings makes the service switch back, publish that culture and
                // raise a single CurrentCulture change.
                settings.RestoreDefaults();
                Assert.Equal(previous, service.CurrentCulture);
                Assert.Equal(new[] { german, previous }, published);
                Assert.Equal(new[] { "CurrentCulture" }, changed);
            }
            finally
            {
                // Culture changes reach the thread and process defaults, so they are undone here
                // even if an assert fails; clearing the defaults makes new threads use the system
                // culture again.
                WpfRcp.Core.Common.Localization.CultureManager.UICulture = previous;
                Thread.CurrentThread.CurrentCulture = previous;
                CultureInfo.DefaultThreadCurrentCulture = null;
                CultureInfo.DefaultThreadCurrentUICulture = null;
            }
        }
    }
}
