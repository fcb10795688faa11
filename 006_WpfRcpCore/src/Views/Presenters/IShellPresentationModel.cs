/*
 * Defines the shell's presenter contract: seven commands for exiting, header visibility,
 * fullscreen and opening the about, options, log and status views, plus read-only access to two
 * settings objects.
 */
using Caliburn.PresentationFramework.ApplicationModel;
using Microsoft.Practices.Composite.Presentation.Commands;
using WpfRcp.Core.Services;

namespace WpfRcp.Core.Views.Presenters
{
    public interface IShellPresentationModel : IPresenter
    {
        /// <summary>
        /// Each command takes an object parameter, so a binding can pass any value.
        /// </summary>
        DelegateCommand<object> ExitCommand { get; }
        DelegateCommand<object> ChangeHeaderVisibilityCommand { get; }
        DelegateCommand<object> ToggleFulscreenCommand { get; }
        DelegateCommand<object> OpenAboutViewCommand { get; }
        DelegateCommand<object> OpenApplicationOptionsCommand { get; }
        DelegateCommand<object> OpenLogViewCommand { get; }
        DelegateCommand<object> OpenStatusViewCommand { get; }

        /// <summary>
        /// Both settings are exposed as getters only.
        /// </summary>
        IRcpSettings RcpSettings { get; }
        IApplicationSettings Settings { get; }
    }
}
