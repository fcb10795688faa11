/*
 * Describes a named menu entry: its text, description, icon, position, command and group, the WPF
 * visual built for it, and an event raised when that visual is created.
 */
using System;
using System.ComponentModel;
using System.Windows;
using WpfRcp.Core.Common;

namespace WpfRcp.Core.Services.Commands
{
    public interface IMenuItem : INameBasedItem
    {
        string Text { get; set; }

        string Description { get; set; }

        object Icon { get; set; }

        bool RegisterExtension { get; set; }

        int Position { get; set; }

        ICommandDescriptor Command { get; set; }

        IMenuItemGroup Group { get; }

        DependencyObject Visual { get; set; }

        event EventHandler VisualCreated;

        /// <summary>
        /// Each Set method returns IMenuItem, so several settings can be chained in one expression.
        /// </summary>
        IMenuItem SetText(string text);
        IMenuItem SetDescription(string description);
        IMenuItem SetIcon(object icon);
        IMenuItem SetPosition(int position);
    }
}
