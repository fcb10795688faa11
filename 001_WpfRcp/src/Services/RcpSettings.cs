/*
 * Holds the application's identity, images and status-bar texts as bindable properties. Each
 * setter stores the value and raises PropertyChanged with the property's name, so bound views
 * refresh whenever code changes one. No defaults are set, so every value starts null until it is
 * assigned.
 */
using System.Windows.Media;
using WpfRcp.Core.Common;
using WpfRcp.Core.Services;

namespace WpfRcp.Services
{
    /// <summary>
    /// What the application tells about itself; views bind to it.
    /// </summary>
    public class RcpSettings : BindableBase, IRcpSettings
    {
        /// <summary>
        /// Images are stored as handed in; nothing here loads, copies or freezes them.
        /// </summary>
        private ImageSource m_WindowIcon;
        private ImageSource m_AboutBoxImage;
        private ImageSource m_SplashScreenImage;
        private string m_Authors;
        private string m_AppName;
        private string m_AppNameExtended;
        private string m_TaskBarAppName;
        private string m_Copyright;
        private string m_AnsiCopyright;
        private string m_VersionSuffix;
        private string m_StatusMessageLeft;
        private string m_StatusMessageRight;

        /// <summary>
        /// Setters notify even when the value does not change. The name string must match the
        /// property name, or bindings miss the change.
        /// </summary>
        public ImageSource WindowIcon
        {
            get { return m_WindowIcon; }
            set { m_WindowIcon = value; OnPropertyChanged("WindowIcon"); }
        }

        public ImageSource AboutBoxImage
        {
            get { return m_AboutBoxImage; }
            set { m_AboutBoxImage = value; OnPropertyChanged("AboutBoxImage"); }
        }

        public ImageSource SplashScreenImage
        {
            get { return m_SplashScreenImage; }
            set { m_SplashScreenImage = value; OnPropertyChanged("SplashScreenImage"); }
        }

        public string Authors
        {
            get { return m_Authors; }
            set { m_Authors = value; OnPropertyChanged("Authors"); }
        }

        public string AppName
        {
            get { return m_AppName; }
            set { m_AppName = value; OnPropertyChanged("AppName"); }
        }

        public string AppNameExtended
        {
            get { return m_AppNameExtended; }
            set { m_AppNameExtended = value; OnPropertyChanged("AppNameExtended"); }
        }

        public string TaskBarAppName
        {
            get { return m_TaskBarAppName; }
            set { m_TaskBarAppName = value; OnPropertyChanged("TaskBarAppName"); }
        }

        public string Copyright
        {
            get { return m_Copyright; }
            set { m_Copyright = value; OnPropertyChanged("Copyright"); }
        }

        public string AnsiCopyright
        {
            get { return m_AnsiCopyright; }
            set { m_AnsiCopyright = value; OnPropertyChanged("AnsiCopyright"); }
        }

        public string VersionSuffix
        {
            get { return m_VersionSuffix; }
            set { m_VersionSuffix = value; OnPropertyChanged("VersionSuffix"); }
        }

        public string StatusMessageLeft
        {
            get { return m_StatusMessageLeft; }
            set { m_StatusMessageLeft = value; OnPropertyChanged("StatusMessageLeft"); }
        }

        /// <summary>
        /// Like every property here, it is only stored and announced; nothing in this class reads
        /// it.
        /// </summary>
        public string StatusMessageRight
        {
            get { return m_StatusMessageRight; }
            set { m_StatusMessageRight = value; OnPropertyChanged("StatusMessageRight"); }
        }
    }
}
