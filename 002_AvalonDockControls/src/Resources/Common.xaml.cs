/*
 * Code-behind for the common resource dictionary; loads its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace AvalonDockControls.Resources
{
    public partial class Common : ResourceDictionary
    {
        public Common()
        {
            InitializeComponent();
        }
    }
}
