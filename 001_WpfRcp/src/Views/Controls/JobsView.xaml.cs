/*
 * Code-behind for the jobs view, which keeps its presentation model in DataContext; the
 * constructor takes no model, so one has to be assigned through the property.
 */
namespace WpfRcp.Views.Controls
{
    using System.Windows.Controls;
    using Presenters;

    /// <summary>
    /// Interaction logic for JobsView.xaml
    /// </summary>
    public partial class JobsView : UserControl, IJobsView
    {
        public JobsView()
        {
            InitializeComponent();
        }

        public JobsViewPresentationModel PresentationModel
        {
            // The cast throws if DataContext holds another type.
            get { return (JobsViewPresentationModel)this.DataContext; }

            set { this.DataContext = value; }
        }
    }
}
