using System.Windows.Controls;
using WpfRcp.Modules.Panels.Views.Presenters;

namespace WpfRcp.Modules.Panels.Views.Controls
{
    public partial class FileContentView : UserControl, IFileContentView
    {
        public FileContentView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The presenter, which is the view's data context.
        /// </summary>
        public FileContentPresentationModel Model
        {
            set { DataContext = value; }
        }
    }
}
