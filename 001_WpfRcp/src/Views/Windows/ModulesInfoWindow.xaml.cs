/*
 * Window listing module information, bound to its presenter through its data context; its
 * constructor makes closing hide it so the same window can be shown again.
 */
using System.Windows;
using WpfRcp.Controls;
using WpfRcp.Views.Presenters;

namespace WpfRcp.Views.Windows
{
    /// <summary>
    /// Lists the information of the modules, shown below the about box.
    /// </summary>
    public partial class ModulesInfoWindow : ChromeWindow, IModulesInfoView
    {
        public ModulesInfoWindow()
        {
            InitializeComponent();
            this.HideOnClose();
        }

        public object ViewOwner
        {
            // A value that is not a Window clears the owner.
            set { Owner = value as Window; }
        }

        public ModulesInfoPresentationModel PresentationModel
        {
            get { return (ModulesInfoPresentationModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
