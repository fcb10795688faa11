using System.Collections.ObjectModel;
using WpfRcp.Core.Services.Status;

namespace WpfRcp.Core.Views.Presenters
{
    /// <summary>
    /// Status View Model
    /// </summary>
    public class StatusViewPresentationModel : PresenterBase<IStatusView>
    {
        /// <summary>
        /// Holds all <see cref="ISimpleRcpStatusMonitor"/> instances
        /// </summary>
        private ObservableCollection<ISimpleRcpStatusMonitor> m_Monitors;

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusViewPresentationModel"/> class.
        /// </summary>
        /// <param name="view">The IStatusView.</param>
        /// <param name="shell">The IShell.</param>
        public StatusViewPresentationModel(IStatusView view, IShell shell)
        {
            // The owner is set before the view receives this presenter.
            View = view;
            View.ViewOwner = shell;
            View.PresentationModel = this;

            // The collection starts empty rather than null, so bindings have a list to show from
            // the start.
            Monitors = new ObservableCollection<ISimpleRcpStatusMonitor>();
        }

        /// <summary>
        /// Gets or sets the monitors.
        /// </summary>
        /// <value>The monitors.</value>
        public ObservableCollection<ISimpleRcpStatusMonitor> Monitors
        {
            get { return m_Monitors; }
            // The change is raised so bindings switch over when the whole collection is replaced,
            // not only when items change.
            set { 
                m_Monitors = value;
                this.OnPropertyChanged<StatusViewPresentationModel>(t => t.Monitors);
            }
        }
    }
}
