/*
 * Shows the module list window just below the about box and moves the about box up so the pair is
 * centred on the about box's old centre. When the list closes, the about box's Top is put back.
 * IsShown keeps a second Show from moving the box again, and keeps the closing handler from
 * restoring a position that was never saved.
 */
using System.ComponentModel;
using WpfRcp.Core.Views;
using WpfRcp.Core.Views.Presenters;

namespace WpfRcp.Views.Presenters
{
    public class ModulesInfoPresentationModel : PresenterBase<IModulesInfoView>
    {
        public ModulesInfoPresentationModel(IModulesInfoView view)
        {
            View = view;
            View.PresentationModel = this;
            View.Closing += ViewClosingHandler;
        }

        private IAboutView AboutView
        {
            get; set;
        }

        private double OriginalAboutViewTop { get; set; }
 
        public void Show(IAboutView aboutView)
        {
            if (IsShown)
                return;

            AboutView = aboutView;
            View.ViewOwner = aboutView;
            // The list is shown first, and its ActualHeight is read afterwards for the layout
            // below.
            View.Show();

            OriginalAboutViewTop = AboutView.Top;

            // Example: with the about box at Top 100 and height 300 and the list at height 200, y
            // is 250 and h is 500. The about box moves to Top 0 and the list to Top 310, which
            // leaves a 10-pixel gap.
            var y = AboutView.Top + AboutView.ActualHeight/2;
            var h = AboutView.ActualHeight + View.ActualHeight;
            AboutView.Top = y - h/2;

            View.Top = AboutView.Top + AboutView.ActualHeight + 10;

            IsShown = true;
        }

        public bool IsShown { get; private set; }

        public void Close()
        {
            View.Close();
        }

        /// <summary>
        /// However the list is closed, by Close or by its title bar, the about box goes back to the
        /// Top saved by Show.
        /// </summary>
        private void ViewClosingHandler(object sender, CancelEventArgs e)
        {
            // If Show has not run, AboutView is still unset and there is nothing to restore, so
            // the handler returns without touching it.
            if (!IsShown)
                return;

            AboutView.Top = OriginalAboutViewTop;
            IsShown = false;
        }
    }
}
