using System;
using System.ComponentModel;

namespace WpfRcp.Core.Views
{
    /// <summary>
    /// A view shown as a window: position, state, showing and closing.
    /// </summary>
    public interface IView
    {
        bool IsMaximized { get; set; }

        double Top { get; set; }

        double Left { get; set; }

        event EventHandler Closed;

        event CancelEventHandler Closing;

        void Show();

        bool? ShowDialog();

        void Close();

        /// <summary>
        /// The view (or window) that owns this one.
        /// </summary>
        object ViewOwner { set; }

        bool Focus();
    }
}
