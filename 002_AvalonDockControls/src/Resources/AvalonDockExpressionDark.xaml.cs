/*
 * Code-behind for the dark AvalonDock resource dictionary; loads its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace AvalonDockControls.Resources
{
    public partial class AvalonDockExpressionDark : ResourceDictionary
    {
        public AvalonDockExpressionDark()
        {
            InitializeComponent();
        }
    }
}
