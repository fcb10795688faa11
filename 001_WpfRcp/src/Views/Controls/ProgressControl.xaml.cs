/*
 * Code-behind for a progress view whose presentation model lives in DataContext. The constructor
 * only loads the XAML, so the model arrives later through the property.
 */
namespace WpfRcp.Views.Controls
{
    using System.Windows.Controls;
    using Core.Views;
    using Core.Views.Presenters;


    /// <summary>
    ///     Represents a progress control.
    /// </summary>
    public partial class ProgressControl : UserControl, IProgressView
    {
        public ProgressControl()
        {
            InitializeComponent();
        }

        public ProgressViewPresentationModel PresentationModel
        {
            get
            {
                // Returns null when no model is set and throws InvalidCastException if DataContext
                // holds another type.
                return (ProgressViewPresentationModel) DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }
}
