using System;
using Caliburn.Core.Invocation;
using Microsoft.Practices.Composite.Presentation.Commands;
using WpfRcp.Core.Services.Status;

namespace WpfRcp.Core.Views.Presenters
{
    public class ProgressViewPresentationModel : PresenterBase<IProgressView>
    {
        /// <summary>
        /// The underlying status monitor
        /// </summary>
        private ISimpleRcpStatusMonitor m_Monitor;

        /// <summary>
        /// If cancel command was already issued, prevent from subsequent commands.
        /// </summary>
        private bool m_CancelRequested;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="view">The UI to associate with the Presentation Model.</param>
        public ProgressViewPresentationModel(IProgressView view)
        {
            // The commands are created before the view gets this presenter, so they already exist
            // when the view is attached.
            CancelCommand = new DelegateCommand<object>(ExecuteCancelCommand, CanExecuteCancelCommand);
            SendToBackgroundCommand = new DelegateCommand<object>(ExecuteSendToBackgroundCommand, CanExecuteSendToBackgroundCommand);

            View = view;
            View.PresentationModel = this;
        }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>The cancel command.</value>
        public DelegateCommand<object> CancelCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the send to backgrond command.
        /// </summary>
        /// <value>The send to backgrond command.</value>
        public DelegateCommand<object> SendToBackgroundCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the monitor.
        /// </summary>
        /// <value>The monitor.</value>
        public ISimpleRcpStatusMonitor Monitor
        {
            // Both commands depend on Monitor in their CanExecute checks. Their CanExecuteChanged
            // is raised here so bound buttons re-query when the monitor is replaced or set to
            // null.
            get { return m_Monitor; }
            set { 
                m_Monitor = value;
                m_CancelRequested = false;
                this.OnPropertyChanged<ProgressViewPresentationModel>(t => t.Monitor);
                CancelCommand.RaiseCanExecuteChanged();
                SendToBackgroundCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Dispose resources allocated by this instance.
        /// </summary>
        /// <param name="disposing">Called from <see cref="Dispose"/></param>
        protected override void Dispose(bool disposing)
        {
            // The base cleanup runs first. The window is then closed through Execute.OnUIThread,
            // so Dispose may be called from any thread.
            base.Dispose(disposing);

            // if we are in the process of disposing -> ask view if it implements
            // window and close it upon call
            if (disposing)
            {
                if (View is IWindowedProgressView)
                {
                    Execute.OnUIThread(() => ((IWindowedProgressView)View).Close());
                }
            }
        }

        /// <summary>
        /// Shows the dialog. Works only if <see cref="IWindowedProgressView"/> is provided.
        /// </summary>
        /// <returns></returns>
        public bool? ShowDialog()
        {
            // After disposal this returns false instead of showing anything. While not disposed, a
            // view that is not a window throws.
            if (!Disposed)
            {
                var v = View as IWindowedProgressView;
                if (v == null)
                {
                    throw new InvalidOperationException("Cannot call ShowDialog() if underlying progress view is not a window.");
                }

                return v.ShowDialog();
            }

            return false;
        }

        /// <summary>
        /// Shows dialog non-modal. Works only if <see cref="IWindowedProgressView"/> is provided.
        /// </summary>
        public void Show()
        {
            // After disposal this does nothing. While not disposed, a view that is not a window
            // throws.
            if (!Disposed)
            {
                var v = View as IWindowedProgressView;
                if (v == null)
                {
                    throw new InvalidOperationException("Cannot call Show() if underlying progress view is not a window.");
                }

                v.Show();
            }
        }

        /// <summary>
        /// Executes the cancel command.
        /// </summary>
        /// <param name="p">The p.</param>
        private void ExecuteCancelCommand(object p)
        {
            // The flag is set after Cancel, and CanExecute is re-queried so the cancel button
            // disables. Setting a new Monitor clears the flag.
            Monitor.Cancel();
            m_CancelRequested = true;

            CancelCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Queries whether there is a progress monitor which requires cancelation to be enabled
        /// </summary>
        /// <param name="p">The p.</param>
        /// <returns><see langword="true"/> if command can be executed, otherwise <see langword="false"/></returns>
        private bool CanExecuteCancelCommand(object p)
        {
            // Cancel stays enabled only while a monitor exists, that monitor is cancelable, and no
            // cancel has been issued yet.
            return Monitor != null && Monitor.Cancelable && !this.m_CancelRequested;
        }

        /// <summary>
        /// Executes the send to background command.
        /// </summary>
        /// <param name="p">The p.</param>
        private void ExecuteSendToBackgroundCommand(object p)
        {
            Monitor.SendToBackground();
        }

        /// <summary>
        /// Queries whether there is a progress monitor which requires backgroudning to be enabled
        /// </summary>
        /// <param name="p">The p.</param>
        /// <returns><see langword="true"/> if command can be executed, otherwise <see langword="false"/></returns>
        private bool CanExecuteSendToBackgroundCommand(object p)
        {
            // Unlike cancel, this can be issued repeatedly while the monitor stays backgroundable.
            return Monitor != null && Monitor.Backgroundable;
        }
    }
}
