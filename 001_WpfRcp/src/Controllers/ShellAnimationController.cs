/*
 * Plays the shell window's header storyboards, looked up by key in the window's resources,
 * according to the header-visibility setting. The first Animate call plays the intro and, if the
 * header should be hidden, hides it once the intro completes; later calls only show or hide the
 * header. VerifyStoryboards lets a caller check beforehand that all three storyboards exist, since
 * the shell is cast to Window and a missing resource comes back null.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using WpfRcp.Core.Services;
using WpfRcp.Core.Services.Commands;
using WpfRcp.Core.Views;

namespace WpfRcp.Controllers
{
    public class ShellAnimationController
    {
        private readonly IApplicationSettings m_Settings;
        /// <summary>
        /// True until the first Animate call; decides whether the intro runs.
        /// </summary>
        private bool m_FirstAnimation;

        public ShellAnimationController(IApplicationSettings settings)
        {
            m_Settings = settings;
            m_FirstAnimation = true;
        }

        public bool VerifyStoryboards(IShell shell)
        {
            var window = (Window) shell;
            var intro = (Storyboard) window.Resources["Intro"];
            var headerAppeared = (Storyboard) window.Resources["HeaderAppeared"];
            var headerGone = (Storyboard) window.Resources["HeaderGone"];

            return intro != null && headerAppeared != null && headerGone != null;
        }

        public void Animate(IShell shell)
        {
            var window = (Window) shell;

            if (m_FirstAnimation)
            {
                m_FirstAnimation = false;

                var storyboard = (Storyboard) window.Resources["Intro"];
                if (!m_Settings.IsHeaderVisible)
                    storyboard.Completed +=
                                            (sender, args) => window.BeginStoryboard((Storyboard) window.Resources["HeaderGone"]);

                window.BeginStoryboard(storyboard);
            }
            else
            {
                if (m_Settings.IsHeaderVisible)
                    window.BeginStoryboard((Storyboard) window.Resources["HeaderAppeared"]);
                else
                    window.BeginStoryboard((Storyboard) window.Resources["HeaderGone"]);
            }
        }
    }
}
