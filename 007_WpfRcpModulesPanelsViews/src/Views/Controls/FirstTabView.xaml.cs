/*
 * Code-behind of a user control whose Model is its DataContext: the getter gives null for no
 * context and throws InvalidCastException for a context of another type.
 */
using System.Windows.Controls;
using WpfRcp.Modules.Panels.Views.Presenters;

namespace WpfRcp.Modules.Panels.Views.Controls
{
    public partial class FirstTabView : UserControl, IFirstTabView
    {
        public FirstTabView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The presenter, which is the view's data context.
        /// </summary>
        public FirstTabPresentationModel Model
        {
            get { return (FirstTabPresentationModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
