/*
 * Code-behind for the menu control, which only loads its XAML and implements IMenuControl.
 */
namespace WpfRcp.Views.Controls
{
    using System.Windows.Controls;
    using Core.Views;

    /// <summary>
    /// Interaction logic for MenuControl.xaml
    /// </summary>
    public partial class MenuControl: UserControl, IMenuControl
    {
        public MenuControl()
        {
            InitializeComponent();
        }
    }
}
