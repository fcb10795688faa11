/*
 * Hosts the general options view, whose presentation model lives in its DataContext. It also
 * provides a converter that maps a workspace scale to its base-2 logarithm and back, so equal
 * steps in the converted value double or halve the scale.
 */
namespace WpfRcp.Views.Controls
{
    using System;
    using System.Windows.Controls;
    using Properties;

    using System.Windows.Data;
    using Presenters;

    /// <summary>
    ///     Represents a general options view.
    /// </summary>
    public partial class CommonOptions : UserControl, ICommonOptionsView
    {
        /// <summary>
        ///     Creates new instance of CommonOptions class.
        /// </summary>
        /// <param name="presentationModel">A view model.</param>
        public CommonOptions(CommonOptionsViewPresentationModel presentationModel)
        {
            // The model becomes the DataContext and gets this view before the XAML is loaded, so
            // bindings find it from the start.
            PresentationModel = presentationModel;
            PresentationModel.View = this;

            InitializeComponent();
        }

        /// <summary>
        ///     Gets and sets the view model.
        /// </summary>
        public CommonOptionsViewPresentationModel PresentationModel
        {
            get
            {
                // Returns null when DataContext is empty and throws InvalidCastException if it
                // holds another type.
                return (CommonOptionsViewPresentationModel) DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }

    public class WorkspaceScaleConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed double or the cast throws; a scale of 8 gives 3 and 0.5
            // gives -1, while 0 gives negative infinity and a negative scale gives NaN.
            double scale = (double) value;
            return Math.Log(scale, 2);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The inverse mapping: 3 gives back 8 and -1 gives 0.5.
            return Math.Pow(2, (double) value);
        }
    }
}
