/*
 * Describes a named top-level menu tab with text, description, icon and position, the WPF visual
 * created for it, and an event raised when that visual is created.
 */
using System;
using System.ComponentModel;
using System.Windows;
using WpfRcp.Core.Common;

namespace WpfRcp.Core.Services.Commands
{
    public interface IMenuTab : INameBasedItem
    {
        string Text { get; set; }

        string Description { get; set; }

        object Icon { get; set; }

        int Position { get; set; }

        DependencyObject Visual { get; set; }

        event EventHandler VisualCreated;

        /// <summary>
        /// Unlike IMenuItem, there is no SetText here, so Text is set only through its property.
        /// </summary>
        IMenuTab SetDescription(string description);
        IMenuTab SetIcon(object icon);
        IMenuTab SetPosition(int position);
    }
}
