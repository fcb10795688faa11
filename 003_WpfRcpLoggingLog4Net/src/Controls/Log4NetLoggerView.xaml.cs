/*
 * Shows log entries in a WPF user control whose data binding runs against a
 * LoggerViewPresentationModel. The PresentationModel property reads and writes that model through
 * the control's DataContext, so the XAML bindings see whatever model is assigned.
 */
namespace WpfRcp.Logging.Log4Net.Controls
{
    using System.Windows.Controls;

    using WpfRcp.Views;
    using WpfRcp.Views.Presenters;

    /// <summary>
    /// Interaction logic for Log4NetLoggerView.xaml
    /// </summary>
    public partial class Log4NetLoggerView : UserControl, ILoggerView
    {
        public Log4NetLoggerView()
        {
            this.InitializeComponent();
        }

        public LoggerViewPresentationModel PresentationModel
        {
            get
            {
                // The cast throws if DataContext holds any other type, and it returns null if
                // nothing has been assigned.
                return (LoggerViewPresentationModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }
    }
}
