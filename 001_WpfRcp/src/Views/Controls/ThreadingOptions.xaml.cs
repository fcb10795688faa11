/*
 * A WPF user control for threading options that uses the presentation model passed to its
 * constructor as its DataContext, plus a value converter between a bound number and its double and
 * int forms.
 */
using System.Windows.Controls;
using System.Windows.Data;
using System;
using WpfRcp.Views.Presenters;
using WpfRcp.Core.Views;

namespace WpfRcp.Views.Controls
{
    /// <summary>
    /// Interaction logic for ThreadingOptions.xaml
    /// </summary>
    public partial class ThreadingOptions : UserControl, IThreadingOptionsView
    {
        public ThreadingOptions(ThreadingOptionsViewPresentationModel presentationModel)
        {
            // PresentationModel is only a typed view of DataContext, so the code and the markup
            // bindings read the same object; the getter's cast throws if DataContext is later set
            // to an object of another type.
            PresentationModel = presentationModel;
            PresentationModel.View = this;         

            InitializeComponent();
        }

        public ThreadingOptionsViewPresentationModel PresentationModel
        {
            get
            {
                return (ThreadingOptionsViewPresentationModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }

    public class ThreadPoolSizeConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert turns the source into a double, and ConvertBack turns it into an Int32 using
        /// System.Convert's rounding to even, so 4.5 becomes 4 and 5.5 becomes 6; a null value
        /// converts to 0.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Convert.ToDouble(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Convert.ToInt32(value);
        }

        #endregion
    }
}
