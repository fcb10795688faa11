/*
 * Code-behind for the light AvalonDock resource dictionary; loads its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace AvalonDockControls.Resources
{
    public partial class AvalonDockExpressionLight : ResourceDictionary
    {
        public AvalonDockExpressionLight()
        {
            InitializeComponent();
        }
    }
}
