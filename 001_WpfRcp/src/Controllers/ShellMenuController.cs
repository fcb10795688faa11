/*
 * Registers the shell's commands and builds its default menu from them in one SetupMenu call.
 * Commands from the presentation model go into the action registry under one category, some with
 * key gestures. The menu registry then gets three tabs, groups inside the tabs and items inside
 * the groups, each item naming its group and the command it runs by the keys registered here. Two
 * items keep their check marks tied to application settings through bindings added when their
 * visuals are created.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Microsoft.Practices.Composite.Presentation.Commands;
using WpfRcp.Core.Services;
using WpfRcp.Core.Services.Commands;
using WpfRcp.Core.Views.Presenters;

namespace WpfRcp.Controllers
{
    public class ShellMenuController
    {
        private readonly IActionRegistry m_ActionRegistry;
        private readonly IMenuRegistry m_MenuRegistry;
        private readonly IApplicationSettings m_Settings;

        public ShellMenuController(IActionRegistry actionRegistry, IMenuRegistry menuRegistry, IApplicationSettings settings)
        {
            m_ActionRegistry = actionRegistry;
            m_MenuRegistry = menuRegistry;
            m_Settings = settings;
        }

        public void SetupMenu(IShellPresentationModel presentationModel)
        {
            // The category is registered before the commands that name it.
            m_ActionRegistry.RegisterCommandCategory("MammothCommands");

            // RegisterCommand returns a descriptor whose KeyGestures list attaches shortcuts:
            // Ctrl+X for exit, F10 for header visibility, F11 for full screen.
            var exitCommandDescriptor = m_ActionRegistry.RegisterCommand("Exit", "MammothCommands", presentationModel.ExitCommand);
            exitCommandDescriptor.KeyGestures.Add(new CommandKeyGesture(Key.X, ModifierKeys.Control));

            var changeHeaderVisibility = m_ActionRegistry.RegisterCommand("ChangeHeaderVisibility", "MammothCommands",
                                                                          presentationModel.ChangeHeaderVisibilityCommand);
            changeHeaderVisibility.KeyGestures.Add(new CommandKeyGesture(Key.F10));

            var toggleFullScreenCommand = m_ActionRegistry.RegisterCommand("ToggleFullScreen", "MammothCommands",
                                                                          presentationModel.ToggleFulscreenCommand);
            toggleFullScreenCommand.KeyGestures.Add(new CommandKeyGesture(Key.F11));


            // These view commands get no key gesture; the menu items below refer to them by their
            // registered names.
            m_ActionRegistry.RegisterCommand("OpenAboutView", "MammothCommands", presentationModel.OpenAboutViewCommand);
            m_ActionRegistry.RegisterCommand("OpenLogView", "MammothCommands", presentationModel.OpenLogViewCommand);
            m_ActionRegistry.RegisterCommand("OpenStatusView", "MammothCommands", presentationModel.OpenStatusViewCommand);
            m_ActionRegistry.RegisterCommand("OpenOptionsView", "MammothCommands", presentationModel.OpenApplicationOptionsCommand);


            // Tab text comes from localized resources, while the string key is what the groups use
            // to name their parent tab.
            IMenuTab fileMenu = m_MenuRegistry.RegisterMenuTab("File");
            fileMenu.Position = 0;
            fileMenu.Text = Properties.Resources.FileMenuItem;

            IMenuTab viewMenu = m_MenuRegistry.RegisterMenuTab("View");
            viewMenu.Position = 20;
            viewMenu.Text = Properties.Resources.ViewMenuItem;

            IMenuTab helpMenu = m_MenuRegistry.RegisterMenuTab("Help");
            helpMenu.Position = 100;
            helpMenu.Text = Properties.Resources.HelpMenuItem;


            // Group arguments are the group key and its parent tab key; item arguments are item
            // key, group key and command key, so the Exit item sits in the Exit group of File and
            // runs the Exit command.
            IMenuItemGroup exitMenuItemGroup = m_MenuRegistry.RegisterMenuItemGroup("Exit", "File");
            exitMenuItemGroup.Position = 100;
            exitMenuItemGroup.Text = Properties.Resources.MenuGroupExit;

            IMenuItem exitMenuItem = m_MenuRegistry.RegisterMenuItem("Exit", "Exit", "Exit");
            exitMenuItem.Position = 0;
            exitMenuItem.Text = Properties.Resources.ExitMenuItem;


            IMenuItemGroup basicView = m_MenuRegistry.RegisterMenuItemGroup("BasicView", "View");
            basicView.Position = 0;
            basicView.Text = Properties.Resources.MenuGroupBasicView;

            IMenuItem headerVisibility = m_MenuRegistry.RegisterMenuItem("HeaderVisibility", "BasicView", "ChangeHeaderVisibility");
            headerVisibility.Position = 0;
            headerVisibility.Text = Properties.Resources.HeaderVisibilityMenuItem;
            // The binding is attached in VisualCreated, when the item's Visual is available; the
            // handler fetches the item back from the registry by key and binds its IsChecked to
            // IsHeaderVisible on the settings object, so the check mark follows the setting.
            headerVisibility.VisualCreated += (sender, e) =>
                                    {
                                        IMenuItem src = m_MenuRegistry.MenuItems["HeaderVisibility"];

                                        var binding = new Binding("IsHeaderVisible");
                                        binding.Source = m_Settings;
                                        BindingOperations.SetBinding(src.Visual, MenuItem.IsCheckedProperty, binding);
                                    };

            IMenuItem fullScreen = m_MenuRegistry.RegisterMenuItem("FullScreen", "BasicView", "ToggleFullScreen");
            fullScreen.Position = 1;
            fullScreen.Text = Properties.Resources.FullscreenMenuItem;
            // Same pattern for full screen: IsChecked follows IsFullScreen on the settings object.
            fullScreen.VisualCreated += (sender, e) =>
                                                    {
                                                        IMenuItem src = m_MenuRegistry.MenuItems["FullScreen"];

                                                        var binding = new Binding("IsFullScreen");
                                                        binding.Source = m_Settings;
                                                        BindingOperations.SetBinding(src.Visual, MenuItem.IsCheckedProperty, binding);                                                        
                                                    };

            // A second View group, holding the window-opening items that use the commands
            // registered without gestures.
            IMenuItemGroup viewWindows = m_MenuRegistry.RegisterMenuItemGroup("ViewWindows", "View");
            viewWindows.Position = 10;
            viewWindows.Text = Properties.Resources.MenuGroupViewWindows;

            IMenuItem optionsView = m_MenuRegistry.RegisterMenuItem("OptionsView", "ViewWindows", "OpenOptionsView");
            optionsView.Position = 0;
            optionsView.Text = Properties.Resources.OptionsMenuItem;

            IMenuItem logView = m_MenuRegistry.RegisterMenuItem("LogView", "ViewWindows", "OpenLogView");
            logView.Position = 1;
            logView.Text = Properties.Resources.LogWindowMenuItem;

            IMenuItem statusView = m_MenuRegistry.RegisterMenuItem("StatusView", "ViewWindows", "OpenStatusView");
            statusView.Position = 2;
            statusView.Text = Properties.Resources.StatusWindowMenuItem;


            IMenuItemGroup about = m_MenuRegistry.RegisterMenuItemGroup("About", "Help");
            about.Position = 100;
            about.Text = Properties.Resources.MenuGroupAbout;

            // The About item is the only one given an icon, passed as an extra argument; the image
            // is loaded from the application's own assembly resources through a pack URI.
            var infoImg = new Image {Source = new BitmapImage(new Uri("pack://application:,,,/WpfRcp;component/Resources/Images/infosmall.png", UriKind.Absolute))};
            IMenuItem aboutView = m_MenuRegistry.RegisterMenuItem("AboutView", "About", "OpenAboutView", infoImg);
            aboutView.Position = 0;
            aboutView.Text = Properties.Resources.AboutMenuItem;
        }
    }
}
