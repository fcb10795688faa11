/*
 * Drives the main window. The constructor builds the commands, takes the shell as its view,
 * re-applies header and full screen state whenever the settings' defaults are restored, and hands
 * itself to the menu controller. On load the window takes its saved bounds and the intro animation
 * runs. The header and full screen toggles write the settings first and then update the view, so
 * the settings always hold the state that is shown. Closing asks every registered shutdown
 * question, saves the bounds only when all of them agree, and ends the application once the window
 * has closed.
 */
using System.Linq;
using CommonServiceLocator;
using Microsoft.Practices.Composite.Presentation.Commands;
using WpfRcp.Controllers;
using WpfRcp.Core.Common;
using WpfRcp.Core.Services;
using WpfRcp.Core.Services.Commands;
using WpfRcp.Core.Views;
using WpfRcp.Core.Views.Presenters;

namespace WpfRcp.Views.Presenters
{
    /// <summary>
    /// The shell's model: its commands and menus, the header and full screen states, the
    /// window placement kept in the settings, and closing only when every shutdown question
    /// agrees.
    /// </summary>
    public class ShellPresentationModel : WindowPresentationModelBase<IShell>, IShellPresentationModel
    {
        private readonly IRcpSettings m_RcpSettings;
        private readonly IApplicationSettings m_Settings;
        private readonly IContainerFacade m_Container;
        private readonly IServiceLocator m_ServiceLocator;
        private readonly ShellAnimationController m_AnimationController;

        public ShellPresentationModel(IShell shell, IRcpSettings rcpSettings, IApplicationSettings settings, IContainerFacade container,
            IServiceLocator serviceLocator, IActionRegistry actionRegistry, IMenuRegistry menuRegistry)
        {
            m_RcpSettings = rcpSettings;
            m_Settings = settings;
            m_Container = container;
            m_ServiceLocator = serviceLocator;
            m_AnimationController = new ShellAnimationController(settings);

            ExitCommand = new DelegateCommand<object>(p => View.Close());
            ChangeHeaderVisibilityCommand = new DelegateCommand<object>(ExecuteChangeHeaderVisibility);
            ToggleFulscreenCommand = new DelegateCommand<object>(ExecuteToggleFullScreen);
            // Each open command resolves its model from the container when it runs, then shows and
            // focuses that model's view. Whether it is the same window every time depends on how
            // the container registers the model.
            OpenAboutViewCommand = new DelegateCommand<object>(p => ShowWindow(m_Container.Resolve<AboutViewPresentationModel>().View));
            OpenApplicationOptionsCommand = new DelegateCommand<object>(p => ShowWindow(m_Container.Resolve<ApplicationOptionsViewPresentationModel>().View));
            OpenLogViewCommand = new DelegateCommand<object>(p => ShowWindow(m_Container.Resolve<LogViewPresentationModel>().View));
            OpenStatusViewCommand = new DelegateCommand<object>(p => ShowWindow(m_Container.Resolve<StatusViewPresentationModel>().View));

            View = shell;
            // The handler keeps this model reachable from the settings object for as long as the
            // settings live. It re-shows the full screen and header state without saving anything.
            settings.DefaultsRestored += (sender, e) => ApplyDefaults();
            // SetupMenu receives this model only after every command property is set, so the
            // commands already exist when the menu is built.
            new ShellMenuController(actionRegistry, menuRegistry, settings).SetupMenu(this);
        }

        public DelegateCommand<object> ExitCommand { get; private set; }
        public DelegateCommand<object> ChangeHeaderVisibilityCommand { get; private set; }
        public DelegateCommand<object> ToggleFulscreenCommand { get; private set; }
        public DelegateCommand<object> OpenAboutViewCommand { get; private set; }
        public DelegateCommand<object> OpenApplicationOptionsCommand { get; private set; }
        public DelegateCommand<object> OpenLogViewCommand { get; private set; }
        public DelegateCommand<object> OpenStatusViewCommand { get; private set; }

        public IRcpSettings RcpSettings
        {
            get { return m_RcpSettings; }
        }

        public IApplicationSettings Settings
        {
            get { return m_Settings; }
        }

        /// <summary>
        /// Puts the shell where it was, at the size it had, and plays the intro.
        /// </summary>
        protected override void Loaded()
        {
            // Bounds are taken from the settings before maximizing. Full screen is only ever
            // switched on here; a false setting leaves the view as it is.
            View.Top = m_Settings.WindowTop;
            View.Left = m_Settings.WindowLeft;
            View.Width = m_Settings.WindowWidth;
            View.Height = m_Settings.WindowHeight;
            View.IsMaximized = m_Settings.IsMaximized;
            if (m_Settings.IsFullScreen)
                View.IsFullScreen = true;
            // The animation plays only when the controller accepts the view's storyboards.
            Animate();
        }

        /// <summary>
        /// Keeps the shell open unless every shutdown question agrees; otherwise keeps its place.
        /// </summary>
        protected override bool OnClosing()
        {
            // All stops at the first question that answers false, so later questions are never
            // asked. With no registered questions, All returns true and the window closes.
            // Returning true keeps the window open and leaves the saved bounds untouched.
            if (!m_ServiceLocator.GetAllInstances<IShutdownQuestion>().All(question => question.Ask()))
                return true;
            // Full screen and header state are not written here, because their toggles already
            // store them in the settings.
            m_Settings.WindowTop = View.Top;
            m_Settings.WindowLeft = View.Left;
            m_Settings.WindowWidth = View.Width;
            m_Settings.WindowHeight = View.Height;
            m_Settings.IsMaximized = View.IsMaximized;
            return false;
        }

        /// <summary>
        /// Shuts down, which also closes the windows that stay open for reuse.
        /// </summary>
        protected override void OnClosed()
        {
            System.Windows.Application.Current.Shutdown();
        }

        private void ExecuteChangeHeaderVisibility(object parameter)
        {
            // The setting is flipped before Animate runs, so it is already stored when the
            // animation starts.
            m_Settings.IsHeaderVisible = !m_Settings.IsHeaderVisible;
            Animate();
        }

        private void ExecuteToggleFullScreen(object parameter)
        {
            // The view follows the stored value rather than its own state, so the two cannot drift
            // apart after a toggle.
            m_Settings.IsFullScreen = !m_Settings.IsFullScreen;
            View.IsFullScreen = m_Settings.IsFullScreen;
        }

        /// <summary>
        /// Shows the restored header and full screen states, as the next start would.
        /// </summary>
        private void ApplyDefaults()
        {
            View.IsFullScreen = m_Settings.IsFullScreen;
            Animate();
        }

        private void Animate()
        {
            if (m_AnimationController.VerifyStoryboards(View))
                m_AnimationController.Animate(View);
        }

        private static void ShowWindow(IView view)
        {
            // Focus is called after Show, so it acts on a window that is already visible.
            view.Show();
            view.Focus();
        }
    }
}
