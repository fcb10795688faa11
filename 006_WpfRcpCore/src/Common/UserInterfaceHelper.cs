#region Using Directives

using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

#endregion

namespace WpfRcp.Core.Common {
    public static class UserInterfaceHelper {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject {
            DependencyObject parentObject = GetParentObject(child);

            if(parentObject == null) return null;

            T parent = parentObject as T;
            if(parent != null) {
                return parent;
            }

            return TryFindParent<T>(parentObject);
        }

        /// <summary>
        /// This method is an alternative to WPF's
        /// <see cref="VisualTreeHelper.GetParent"/> method, which also
        /// supports content elements. Do note, that for content element,
        /// this method falls back to the logical tree of the element.
        /// </summary>
        /// <param name="child">The item to be processed.</param>
        /// <returns>The submitted item's parent, if available. Otherwise null.</returns>
        public static DependencyObject GetParentObject(this DependencyObject child) {
            if(child == null) return null;

            //handle content elements separately
            ContentElement contentElement = child as ContentElement;
            if(contentElement != null) {
                // Content elements such as a Run are not Visuals, so their parent comes from
                // ContentOperations or the logical tree.
                DependencyObject parent = ContentOperations.GetParent(contentElement);
                if(parent != null) return parent;

                FrameworkContentElement fce = contentElement as FrameworkContentElement;
                return fce != null ? fce.Parent : null;
            }

            //also try searching for parent in framework elements (such as DockPanel, etc)
            FrameworkElement frameworkElement = child as FrameworkElement;
            if(frameworkElement != null) {
                // The logical parent wins over the visual one. Elements with no logical parent,
                // such as template parts, fall back to the visual tree.
                DependencyObject parent = frameworkElement.Parent;
                if(parent != null) return parent;
            }

            //if it's not a ContentElement, rely on VisualTreeHelper
            return VisualTreeHelper.GetParent(child);
        }
    }
}
