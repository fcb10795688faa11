using System.Windows;

namespace WpfRcp.Controls
{
    /// <summary>
    /// A tab that a region hosts: TabMenuItem or one of the shell's docking contents. Its header
    /// is set through HeaderTitleProperty, which each kind maps to its own title property.
    /// </summary>
    public interface ITabMenuItem
    {
        object Tag { get; set; }

        DependencyProperty HeaderTitleProperty { get; }

        void UpdateLayout();
    }
}
