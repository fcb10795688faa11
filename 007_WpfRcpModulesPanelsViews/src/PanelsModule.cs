/*
 * Registers this module's views and presenters with the container, then builds the UI from them.
 * RegisterViews sets the order: type registrations come first, then the two tab presenters are
 * resolved and docked in the left panel, then the open-file command is wired into the menus, and
 * last the toolbar region gets a factory for the toolbar view. The first tab presenter is the hub.
 * Its OpenAndDisplayFileCommand backs every menu item, and because it is a singleton the toolbar
 * presenter receives that same instance. GetModuleInfo builds the module's descriptive text from
 * resources.
 */
using System;
using System.Windows;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using WpfRcp.Core;
using WpfRcp.Core.Common;
using WpfRcp.Core.Globals;
using WpfRcp.Core.Services;
using WpfRcp.Modules.Panels.Views;
using WpfRcp.Modules.Panels.Views.Controls;
using WpfRcp.Modules.Panels.Views.Presenters;
using WpfRcp.Core.Common.Workbench;
using WpfRcp.Core.Services.Commands;

namespace WpfRcp.Modules.Panels
{
    [Module(ModuleName = "PanelsModule")]
    internal sealed class PanelsModule : ModuleBase
    {
        /// <summary>
        /// Set once in the constructor and used only while views are docked, menus are built and
        /// the toolbar region is filled, all from RegisterViews.
        /// </summary>
        private readonly IRegionManager m_RegionManager;
        private readonly IActionRegistry m_ActionRegistry;
        private readonly IMenuRegistry m_MenuRegistry;
        private readonly IWorkbenchService m_WorkbenchService;


        /// <summary>
        /// All five dependencies come from the container; only the container itself is passed on to
        /// ModuleBase.
        /// </summary>
        public PanelsModule(IContainerFacade container, IRegionManager regionManager, IActionRegistry actionRegistry, IMenuRegistry menuRegistry, IWorkbenchService workbenchService)
            : base(container)
        {
            m_RegionManager = regionManager;
            m_ActionRegistry = actionRegistry;
            m_MenuRegistry = menuRegistry;
            m_WorkbenchService = workbenchService;
        }

        private void PopulateRegions()
        {
            // The region receives a delegate rather than a view, so the toolbar presenter is
            // resolved only when the region manager invokes it; since both toolbar types are
            // singletons, every call yields the same view.
            m_RegionManager.RegisterViewWithRegion(RegionNames.ToolbarRegion,
                             delegate { return Container.Resolve<ToolbarPresentationModel>().View; });
        }


        protected override void RegisterViews()
        {
            Container.Register<IFirstTabView, FirstTabView>();
            Container.Register<ISecondTabView, SecondTabView>();
            Container.Register<IFileContentView, FileContentView>();
            // Both tab presenters are singletons, so the instances resolved and docked below are
            // the ones any later Resolve returns; the toolbar presenter's constructor takes
            // FirstTabPresentationModel and so shares the docked instance and its FileName state.
            Container.Register<FirstTabPresentationModel, FirstTabPresentationModel>(LifetimePolicy.Singleton);
            Container.Register<SecondTabPresentationModel, SecondTabPresentationModel>(LifetimePolicy.Singleton);
            // Registered without the singleton policy, unlike the tab presenters; the first tab
            // resolves it each time it displays a file.
            Container.Register<FileContentPresentationModel, FileContentPresentationModel>();


            // The toolbar view and presenter are singletons, which the region delegate in
            // PopulateRegions relies on to hand out one toolbar.
            Container.Register<IToolbarView, ToolbarView>(LifetimePolicy.Singleton);
            Container.Register<ToolbarPresentationModel, ToolbarPresentationModel>(LifetimePolicy.Singleton);


            
            // Resolving here needs the registrations above; constructing a tab presenter also
            // resolves its view and links the two, because the presenter's constructor sets
            // View.Model to itself.
            FirstTabPresentationModel firstTabModel = Container.Resolve<FirstTabPresentationModel>();
            SecondTabPresentationModel secondTabModel = Container.Resolve<SecondTabPresentationModel>();
            AttachViews2FirstTab(firstTabModel);
            AttachViews2SecondTab(secondTabModel);
            // AttachMenus needs firstTabModel's OpenAndDisplayFileCommand, so it must run after the first
            // tab presenter exists.
            AttachMenus(firstTabModel);
            // Runs after the toolbar types are registered, so the factory delegate can resolve
            // them.
            PopulateRegions();
        }



        /// <summary>
        /// Wraps the presenter's view in a ViewItem titled with the Displaying resource and docks
        /// it in the left panel; the second tab does the same with the Saving title.
        /// </summary>
        private void AttachViews2FirstTab(FirstTabPresentationModel firstTabPresentationModel)
        {
            ViewItem viewItem = new ViewItem();
            viewItem.Visual = firstTabPresentationModel.View;
            viewItem.Name = Properties.Resources.Displaying;
            m_WorkbenchService.Add(viewItem, DockStyle.LeftPanel);

            

        }

        private void AttachViews2SecondTab(SecondTabPresentationModel secondTabPresentationModel)
        {

            ViewItem viewItem = new ViewItem();
            viewItem.Visual = secondTabPresentationModel.View;
            viewItem.Name = Properties.Resources.Saving;
            m_WorkbenchService.Add(viewItem, DockStyle.LeftPanel);
            

        }
      

        protected override ModuleInfoItem GetModuleInfo()
        {
            // Version is filled from a resource format with two arguments: the assembly version
            // and the process bitness, IntPtr.Size * 8, which gives 4 * 8 = 32 in a 32-bit process
            // and 8 * 8 = 64 in a 64-bit one.
            return new ModuleInfoItem()
            {
                Name = Properties.Resources.ModuleInfo_Name,
                HeaderInfo = Properties.Resources.ModuleInfo_Header,
                Authors = Properties.Resources.ModuleInfo_Authors,
                Description = Properties.Resources.ModuleInfo_Description,
                Version = String.Format(Properties.Resources.ModuleInfo_Version, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version, IntPtr.Size * 8),
                CopyrightNotice = Properties.Resources.ModuleInfo_Copyright,
                Rights = Properties.Resources.ModuleInfo_Rights
            };
        }



        /// <summary>
        /// Attach all the Commands, Actions and Menus 
        /// </summary>
        private void AttachMenus(FirstTabPresentationModel firstTabPresentationModel)
        {


            // Register the commands

            // Register our one Command category
            m_ActionRegistry.RegisterCommandCategory("WpfRcp");

            // Register our one Command
            // By registering a command in here, we can register Actions and Buttons for this command
            // If we do NOT do it here, we can still register actions, but then there can only be one button/action per command
            m_ActionRegistry.RegisterCommand("OpenFile", "WpfRcp", firstTabPresentationModel.OpenAndDisplayFileCommand);


            // Group FileManagement is placed under File; both items below pass OpenFile as their
            // third argument, the command registered above, so each runs the first tab's
            // OpenAndDisplayFileCommand while keeping its own item id.
            IMenuItemGroup menuGroup = m_MenuRegistry.RegisterMenuItemGroup("FileManagement", "File");
            menuGroup.Text = Properties.Resources.MenuGroupFileManagement;

            // Position 10 here against 5 for OpenFile2 sets the relative order of the two items
            // within the group.
            m_MenuRegistry.RegisterMenuItem("OpenFile", "FileManagement", "OpenFile")
                                            .SetPosition(10)
                                            .SetText(Properties.Resources.OpenFileMenuItem);


            //Create a second menu item for the same command
            m_MenuRegistry.RegisterMenuItem("OpenFile2", "FileManagement", "OpenFile")
                .SetPosition(5)
                .SetText(Properties.Resources.OpenFileMenuItem + " 2");



            // ------------------------------

            //Create a submenu:


            menuGroup = m_MenuRegistry.RegisterMenuItemGroup("SubFileManagement", "File");

            // A second group under the same File parent; items 3 and 4 also point at the OpenFile
            // command.
            menuGroup.Text = Properties.Resources.SubMenuGroupFileManagement;

            m_MenuRegistry.RegisterMenuItem("OpenFile3", "SubFileManagement", "OpenFile")
                                            .SetPosition(10)
                                            .SetText(Properties.Resources.OpenFileMenuItem + " 3");



            m_MenuRegistry.RegisterMenuItem("OpenFile4", "SubFileManagement", "OpenFile")
                               .SetPosition(20)
                               .SetText(Properties.Resources.OpenFileMenuItem + " 4");




            // ---------------------------------

            //Create a new Menu Tab with category NewCategory

            IMenuTab tab = m_MenuRegistry.RegisterMenuTab("NewCategory").SetPosition(30);
            // The tab is registered before the group whose second argument, NewCategory, names it.
            tab.Text = Properties.Resources.NewCategory;


            menuGroup = m_MenuRegistry.RegisterMenuItemGroup("NewCategory", "NewCategory");
            menuGroup.Text = Properties.Resources.NewCategory;

            // Items 5 and 6 repeat the first group's command and its positions 10 and 5, this time
            // on the new tab.
            m_MenuRegistry.RegisterMenuItem("OpenFile5", "NewCategory", "OpenFile")
                                            .SetPosition(10)
                                            .SetText(Properties.Resources.OpenFileMenuItem);


            //Create a second menu item for the same command
            m_MenuRegistry.RegisterMenuItem("OpenFile6", "NewCategory", "OpenFile")
                .SetPosition(5)
                .SetText(Properties.Resources.OpenFileMenuItem + " 2");




        }



    }




}
