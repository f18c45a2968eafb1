/*
 * A WPF menu item showing one folder, whose header, icon and context menu depend on who owns it
 * and whether it is shared. Folders owned by another user get an owner suffix and a network icon,
 * the user's own folders with subscribers get a sharing suffix and an open-folder icon, and the
 * rest a plain folder icon. Context-menu items come from properties that call
 * MenuManager.CreateMenuItem with a MenuManager handler, and every click on the item itself goes
 * to handleToolStripMenuFolderClick with the folder in Tag.
 */
using System;
using PrideTra;
using System.Windows;
using System.Windows.Controls;
using ToolbarWpf.Managers;
using Toolbar.Managers;

namespace ToolbarWpf.MenuItems
{
    public class FolderMenuItem : MenuItem
    {
        private MenuManager menuManager;

        #region MenuItem Properties

        private MenuItem contextMenuItemFolderAddCalbeniaToFolder
        {
            get { return MenuManager.CreateMenuItem("Add Calbenia To This Folder", menuManager.handleContextMenuFolderAddCalbeniaToFolderClick); }
        }

        private MenuItem contextMenuItemFolderOpenInTabs
        {
            get { return MenuManager.CreateMenuItem("Open In Tabs", menuManager.handleContextMenuFolderOpenInTabsClick); }
        }

        private MenuItem contextMenuItemFolderDeleteFolder
        {
            get { return MenuManager.CreateMenuItem("Delete Folder", menuManager.handleContextMenuFolderDeleteFolderClick); }
        }

        private MenuItem contextMenuItemFolderInviteBuddies
        {
            get { return MenuManager.CreateMenuItem("Invite Buddies To Share", menuManager.handleContextMenuInviteBuddiesClick); }
        }

        private MenuItem contextMenuItemFolderProperties
        {
            get { return MenuManager.CreateMenuItem("Properties", menuManager.handleContextMenuFolderPropertiesClick); }
        }

        private MenuItem contextMenuItemFolderUnsubscribe
        {
            get { return MenuManager.CreateMenuItem("Unsubscribe From Folder", menuManager.handleContextMenuFolderUnsubscribeClick); }
        }

        private MenuItem contextMenuItemFolderStopSharing
        {
            get
            {
                return MenuManager.CreateMenuItem("Stop Sharing Folder", menuManager.handleContextMenuFolderStopSharing);
            }
        }

        private MenuItem contextMenuItemFolderSort
        {
            get
            {
                return MenuManager.CreateMenuItem("Sort This Folder", menuManager.handleContextMenuFolderSortClick);
            }
        }

        #endregion
        public FolderMenuItem(Folder folder, bool userIsOwner, MenuManager menuManager)
            : base()
        {
            // Stored first because the context-menu properties read menuManager when
            // getContextMenuForFolder calls them just below.
            this.menuManager = menuManager;

            Header = folder.name;
            ContextMenu = getContextMenuForFolder(folder, userIsOwner);

            ResourceDictionary dict = new ResourceDictionary();
            dict.Source = new Uri("/Toolbar;component/Styles/MenuItemStyles.xaml", System.UriKind.RelativeOrAbsolute);
            this.Style = (System.Windows.Style)dict["MenuItemToolbarStyle"];

            // Folder gives its own tooltip text for the owner or non-owner view; an empty string
            // leaves no tooltip.
            string tooltipText = folder.GetTooltipText(userIsOwner);
            if (tooltipText != "")
            {
                ToolTip = tooltipText;
            }

            // Header and icon decide ownership by comparing ownerName with the session username,
            // not by the userIsOwner argument the context menu uses. Example: a folder named Work
            // owned by another user shows "Work (Owner: " plus that owner's name and ")".
            if (folder.ownerName != SessionData.username)
            {
                Header = Header + " (Owner: " + folder.ownerName + ")";
                this.Icon = ImageManager.GetImage("Resources/Network_Folder_16x16.png", 16, 16, System.UriKind.Relative);
            }
            else if (folder.subscribedUsers.Count > 0)
            {
                // Reached only for the user's own folders; one or more subscribers add "
                // (Sharing)" and the open-folder icon.
                Header = Header + " (Sharing)";
                this.Icon = ImageManager.GetImage("Resources/FolderOpen_16x16.png", 16, 16, System.UriKind.Relative); 
            }
            else
            {
                this.Icon = ImageManager.GetImage("Resources/Folder_16x16.png", 16, 16, System.UriKind.Relative);
            }

            // MenuItemSortingManager sorts by folder.name from this Tag, so the suffixes added to
            // the header do not change the order.
            Tag = folder;

            Click += menuManager.handleToolStripMenuFolderClick;
        }

        /// <summary>
        /// Owners get add, delete, invite and properties items, plus Stop Sharing when the folder
        /// has subscribers; everyone else gets only Unsubscribe besides Open In Tabs.
        /// </summary>
        private ContextMenu getContextMenuForFolder(Folder folder, bool userIsOwner)
        {
            ContextMenu toReturn = new ContextMenu();

            if (userIsOwner)
            {
                toReturn.Items.Add(contextMenuItemFolderAddCalbeniaToFolder);
                toReturn.Items.Add(new Separator());
            }

            toReturn.Items.Add(contextMenuItemFolderOpenInTabs);
            toReturn.Items.Add(new Separator());
            if (userIsOwner)
            {
                toReturn.Items.Add(contextMenuItemFolderDeleteFolder);
                toReturn.Items.Add(new Separator());
                toReturn.Items.Add(contextMenuItemFolderInviteBuddies);

                if (folder.subscribedUsers.Count > 0)
                {
                    toReturn.Items.Add(contextMenuItemFolderStopSharing);
                }

                toReturn.Items.Add(contextMenuItemFolderProperties);
            }
            else
            {
                toReturn.Items.Add(contextMenuItemFolderUnsubscribe);
            }

            MenuManager.setTagForContextMenu(toReturn, folder);

            // Unlike bookmark items, the sort item is always added whatever the sorting setting,
            // and its Tag is this folder item itself rather than a parent.
            MenuItem sortMenuItem = contextMenuItemFolderSort;
            sortMenuItem.Tag = this;
            toReturn.Items.Insert(0, sortMenuItem);

            return toReturn;
        }
    }
}
