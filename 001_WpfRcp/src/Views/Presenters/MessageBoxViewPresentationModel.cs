/*
 * Implements IMessageBox over a modal view. Each Show sets the title and message, picks the
 * visible buttons and a default result, and may also set an icon and an owner before showing the
 * dialog. When a button command runs, it overwrites the shared result, closes the view and focuses
 * the shell. Show reads that result right after View.ShowDialog returns, so it returns either the
 * answer from a button or the default set by SetupButtons when the dialog is closed another way.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using WpfRcp.Core.Services;
using WpfRcp.Core.Views;
using WpfRcp.Core.Views.Presenters;

namespace WpfRcp.Views.Presenters
{
    /// <summary>
    /// Reusable modal message box; one instance keeps its buttons, icon and owner between calls.
    /// </summary>
    public class MessageBoxViewPresentationModel : PresenterBase<IMessageBoxView>, IMessageBox
    {
        #region --- Fields ---
        private readonly IShell m_Shell;
        private readonly IRcpSettings m_RcpSettings;
        /// <summary>
        /// This is the answer returned by Show. SetupButtons resets it to the default for the
        /// current buttons, and a button command replaces it.
        /// </summary>
        private MessageBoxViewResult m_Result;
        /// <summary>
        /// This remembers the last button set so that the two-argument Show can repeat it.
        /// </summary>
        private MessageBoxViewButtons m_Buttons;
        #endregion

        #region --- Constructor ---
        public MessageBoxViewPresentationModel(IMessageBoxView view, IShell shell, IRcpSettings rcpSettings)
        {
            m_Shell = shell;
            m_RcpSettings = rcpSettings;

            View = view;
            View.PresentationModel = this;

            OkCommand = new DelegateCommand<object>(ExecuteOkCommand);
            YesCommand = new DelegateCommand<object>(ExecuteYesCommand);
            NoCommand = new DelegateCommand<object>(ExecuteNoCommand);
            CancelCommand = new DelegateCommand<object>(ExecuteCancelCommand);

            // The starting state is an OK button only, a result of None and the information image,
            // so a first two-argument Show displays exactly that.
            SetupButtons(MessageBoxViewButtons.OK);
            View.SetImage(InfoIcon);
        }
        #endregion

        #region --- Constants ---
        //find more here http://msdn.microsoft.com/en-us/library/ms997619.aspx
        private const string ErrorIcon = "ErrorIcon";
        /// <summary>
        /// These are image keys passed to View.SetImage; SetupIcon maps each listed icon value to
        /// one of them.
        /// </summary>
        private const string WarningIcon = "WarningIcon";
        private const string AcceptIcon = "AcceptIcon";
        private const string InfoIcon = "InfoIcon";
        private const string HelpIcon = "HelpIcon";
        #endregion

        #region --- Properties ---
        /// <summary>
        /// Each visibility setter raises PropertyChanged even when the value is the same, so the
        /// bound button always refreshes when SetupButtons runs.
        /// </summary>
        public bool ButtonOkVisible
        {
            get { return m_ButtonOkVisible; }
            set
            {
                m_ButtonOkVisible = value;
                OnPropertyChanged("ButtonOkVisible");
            }
        }

        public bool ButtonCancelVisible
        {
            get { return m_ButtonCancelVisible; }
            set
            {
                m_ButtonCancelVisible = value;
                OnPropertyChanged("ButtonCancelVisible");
            }
        }

        public bool ButtonNoVisible
        {
            get { return m_ButtonNoVisible; }
            set
            {
                m_ButtonNoVisible = value;
                OnPropertyChanged("ButtonNoVisible");
            }
        }

        public bool ButtonYesVisible
        {
            get { return m_ButtonYesVisible; }
            set
            {
                m_ButtonYesVisible = value;
                OnPropertyChanged("ButtonYesVisible");
            }
        }

        public DelegateCommand<object> OkCommand { get; private set; }
        public DelegateCommand<object> YesCommand { get; private set; }
        public DelegateCommand<object> NoCommand { get; private set; }
        public DelegateCommand<object> CancelCommand { get; private set; }

        /// <summary>
        /// These are backing fields for the four button visibility properties above.
        /// </summary>
        private bool m_ButtonOkVisible;
        private bool m_ButtonCancelVisible;
        private bool m_ButtonYesVisible;
        private bool m_ButtonNoVisible;

        public string Title
        {
            get { return m_Title; }
            set
            {
                m_Title = value;
                OnPropertyChanged("Title");
            }
        }

        public string Message
        {
            get { return m_Message; }

            set
            {
                m_Message = value;
                OnPropertyChanged("Message");
            }
        }

        public IRcpSettings RcpSettings
        {
            get { return m_RcpSettings; }
        }

        private string m_Title;
        private string m_Message;
        #endregion
        
        #region --- Methods ---
        /// <summary>
        /// Sets no icon or owner and shows the buttons of the previous call or the constructor
        /// again; the result starts from their default, not from an earlier answer.
        /// </summary>
        public MessageBoxViewResult Show(string title, string message)
        {
            Title = title;
            Message = message;
            // For example, after a YesNo box has been answered Yes, a later Show(title, message)
            // shows Yes and No again and returns No if the dialog closes without a button.
            SetupButtons(m_Buttons);

            View.ShowDialog();

            return m_Result;
        }

        public MessageBoxViewResult Show(string title, string message, MessageBoxViewButtons buttons)
        {
            Title = title;
            Message = message;
            SetupButtons(buttons);
            // The shell becomes the owner. The image from the previous call, or the information
            // image set by the constructor, stays as it is.
            View.ViewOwner = m_Shell;
            View.ShowDialog();

            return m_Result;
        }

        public MessageBoxViewResult Show(string title, string message, MessageBoxViewButtons buttons, MessageBoxViewIcons icons)
        {
            Title = title;
            Message = message;
            SetupButtons(buttons);
            SetupIcon(icons);
            View.ViewOwner = m_Shell;
            View.ShowDialog();

            return m_Result;
        }

        public MessageBoxViewResult Show(object owner, string title, string message, MessageBoxViewButtons buttons)
        {
            Title = title;
            Message = message;
            SetupButtons(buttons);
            // The caller's owner replaces whatever owner was set before. As in the other overloads
            // without an icon, the previous image stays.
            View.ViewOwner = owner;
            View.ShowDialog();

            return m_Result;
        }

        public MessageBoxViewResult Show(object owner, string title, string message, MessageBoxViewButtons buttons, MessageBoxViewIcons icons)
        {
            Title = title;
            Message = message;
            SetupButtons(buttons);
            SetupIcon(icons);
            View.ViewOwner = owner;
            View.ShowDialog();

            return m_Result;
        }

        /// <summary>
        /// This stores the button set for later calls and sets the four visibility flags and the
        /// default result. Any value other than OK, OKCancel and YesNo shows Yes, No and Cancel and
        /// defaults to Cancel.
        /// </summary>
        private void SetupButtons(MessageBoxViewButtons buttons)
        {
            m_Buttons = buttons;
            switch (buttons)
            {
                case MessageBoxViewButtons.OK:
                    ButtonOkVisible = true;
                    ButtonNoVisible = false;
                    ButtonYesVisible = false;
                    ButtonCancelVisible = false;
                    // With OK only, the result stays None unless the OK command runs.
                    m_Result = MessageBoxViewResult.None;
                    break;

                case MessageBoxViewButtons.OKCancel:
                    ButtonOkVisible = true;
                    ButtonNoVisible = false;
                    ButtonYesVisible = false;
                    ButtonCancelVisible = true;
                    // When OK and Cancel are shown, closing without pressing a button counts as
                    // Cancel.
                    m_Result = MessageBoxViewResult.Cancel;
                    break;

                case MessageBoxViewButtons.YesNo:
                    ButtonOkVisible = false;
                    ButtonNoVisible = true;
                    ButtonYesVisible = true;
                    ButtonCancelVisible = false;
                    // When Yes and No are shown, closing without pressing a button counts as No.
                    m_Result = MessageBoxViewResult.No;
                    break;

                default:
                    ButtonOkVisible = false;
                    ButtonNoVisible = true;
                    ButtonYesVisible = true;
                    ButtonCancelVisible = true;
                    m_Result = MessageBoxViewResult.Cancel;
                    break;
            }
        }

        /// <summary>
        /// A value not listed leaves the previous image in place; Done maps to the accept icon, not
        /// to no image.
        /// </summary>
        private void SetupIcon(MessageBoxViewIcons icons)
        {
            switch (icons)
            {
                case MessageBoxViewIcons.Done:
                    View.SetImage(AcceptIcon);
                    break;

                case MessageBoxViewIcons.Error:
                    View.SetImage(ErrorIcon);
                    break;

                case MessageBoxViewIcons.Information:
                    View.SetImage(InfoIcon);
                    break;

                case MessageBoxViewIcons.Question:
                    View.SetImage(HelpIcon);
                    break;

                case MessageBoxViewIcons.Warning:
                    View.SetImage(WarningIcon);
                    break;
            }

        }

        #endregion

        #region --- Helper functions ---
        private void ExecuteOkCommand(object args)
        {
            // The result is set before Close so that it is already in place when ShowDialog
            // returns to Show. Focus then goes back to the shell, even when Show was given a
            // different owner.
            m_Result = MessageBoxViewResult.OK;
            View.Close();
            m_Shell.Focus();
        }

        private void ExecuteYesCommand(object args)
        {
            m_Result = MessageBoxViewResult.Yes;
            View.Close();
            m_Shell.Focus();
        }

        private void ExecuteNoCommand(object args)
        {
            m_Result = MessageBoxViewResult.No;
            View.Close();
            m_Shell.Focus();
        }

        private void ExecuteCancelCommand(object args)
        {
            m_Result = MessageBoxViewResult.Cancel;
            View.Close();
            m_Shell.Focus();
        }
        #endregion
    }
}
