/*
 * Plain data objects that make up the command and menu registry: categories, command descriptors
 * with key gestures, menu groups within tabs, and the tabs and items themselves. Names and owners
 * are fixed at construction, while texts, icons and positions can change later. Most changes go
 * through setters that return the same object, so calls can be chained. Menu tabs and items share
 * MenuElement, which also holds the visual built for them and the VisualCreated event that reports
 * it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using WpfRcp.Core.Services.Commands;

namespace WpfRcp.Services.Commands
{
    public class CommandCategory : ICommandCategory
    {
        public CommandCategory(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public string Description { get; set; }
    }

    public class CommandDescriptor : ICommandDescriptor
    {
        private List<CommandKeyGesture> m_KeyGestures;

        public CommandDescriptor(string name, ICommandCategory category, ICommand command)
        {
            Name = name;
            Category = category;
            Command = command;
        }

        public string Name { get; private set; }

        public ICommand Command { get; private set; }

        public ICommandCategory Category { get; private set; }

        /// <summary>
        /// Made on first use, since key gestures are WPF input types.
        /// </summary>
        public IList<CommandKeyGesture> KeyGestures
        {
            get { return m_KeyGestures ?? (m_KeyGestures = new List<CommandKeyGesture>()); }
        }

        /// <summary>
        /// Returns the descriptor so that several gestures can be added in one chained expression.
        /// Duplicates are not checked.
        /// </summary>
        public ICommandDescriptor AddGesture(CommandKeyGesture gesture)
        {
            KeyGestures.Add(gesture);
            return this;
        }
    }

    public class MenuItemGroup : IMenuItemGroup
    {
        public MenuItemGroup(string name, IMenuTab menuTab)
        {
            Name = name;
            MenuTab = menuTab;
        }

        public string Name { get; private set; }

        /// <summary>
        /// MenuItemGroupCollection orders groups by this value when enumerated. Groups with equal
        /// positions keep the order in which they were added.
        /// </summary>
        public int Position { get; set; }

        public IMenuTab MenuTab { get; private set; }

        public string Text { get; set; }
    }

    /// <summary>
    /// What menu tabs and items share: texts, position, and the visual that the menu registry
    /// builds, announced by VisualCreated.
    /// </summary>
    public abstract class MenuElement
    {
        protected MenuElement(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public string Text { get; set; }

        public string Description { get; set; }

        public object Icon { get; set; }

        public int Position { get; set; }

        /// <summary>
        /// Setting the visual does not raise VisualCreated; only OnVisualCreated does.
        /// </summary>
        public DependencyObject Visual { get; set; }

        public event EventHandler VisualCreated;

        /// <summary>
        /// Internal, so only this assembly can announce a visual. The handler is copied first, so
        /// an unsubscribe in between cannot cause a call on null.
        /// </summary>
        internal void OnVisualCreated()
        {
            var handler = VisualCreated;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    public class MenuTab : MenuElement, IMenuTab
    {
        public MenuTab(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Each setter returns the tab itself so that registration code can chain them.
        /// </summary>
        public IMenuTab SetDescription(string description)
        {
            Description = description;
            return this;
        }

        public IMenuTab SetIcon(object icon)
        {
            Icon = icon;
            return this;
        }

        public IMenuTab SetPosition(int position)
        {
            Position = position;
            return this;
        }
    }

    public class RegisteredMenuItem : MenuElement, IMenuItem
    {
        /// <summary>
        /// Group and command are stored as given; the item is not added to the group or to any
        /// collection here.
        /// </summary>
        public RegisteredMenuItem(string name, IMenuItemGroup group, ICommandDescriptor command)
            : base(name)
        {
            Group = group;
            Command = command;
        }

        public bool RegisterExtension { get; set; }

        /// <summary>
        /// Unlike the name and group, the command can be swapped after construction.
        /// </summary>
        public ICommandDescriptor Command { get; set; }

        public IMenuItemGroup Group { get; private set; }

        /// <summary>
        /// Text lives on MenuElement. Only items get a chained setter for it; tabs set it through
        /// the property.
        /// </summary>
        public IMenuItem SetText(string text)
        {
            Text = text;
            return this;
        }

        public IMenuItem SetDescription(string description)
        {
            Description = description;
            return this;
        }

        public IMenuItem SetIcon(object icon)
        {
            Icon = icon;
            return this;
        }

        public IMenuItem SetPosition(int position)
        {
            Position = position;
            return this;
        }
    }
}
