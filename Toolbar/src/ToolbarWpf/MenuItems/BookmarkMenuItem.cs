/*
 * A WPF menu item showing one bookmark. Its header is the title, or the url when the title is
 * empty, cut to 40 characters plus "...", its Tag holds the bookmark, and its click goes to one of
 * three MenuManager handlers chosen by ownership and inbox. Each context-menu property calls
 * MenuManager.CreateMenuItem with a label and a MenuManager handler every time it is read. The
 * context menu is built before Tag and the click handler are set.
 */
using System;
using System.Collections.Generic;
using PrideTra;
using System.Windows;
using System.Windows.Controls;
using ToolbarWpf.Managers;
using Toolbar.Managers;


namespace ToolbarWpf.MenuItems
{
    public class BookmarkMenuItem : MenuItem
    {
        private MenuManager menuManager;

        #region Properties MenuItems

        private MenuItem contextMenuItemBookmarkOpen
        {
            get { return MenuManager.CreateMenuItem("Open", menuManager.handleMenuOpenBookmarkClick); }
        }

        private MenuItem contextMenuItemBookmarkOpenNewTab
        {
            get { return MenuManager.CreateMenuItem("Open In New Tab", menuManager.handleMenuOpenBookmarkInNewTabClick); }
        }

        private MenuItem contextMenuItemBookmarkOpenNewWindow
        {
            get { return MenuManager.CreateMenuItem("Open In New Window", menuManager.handleMenuOpenBookmarkInNewWindowClick); }
        }

        private MenuItem contextMenuItemBookmarkSend
        {
            get
            {
                return MenuManager.CreateMenuItem("Send This Calbenia", menuManager.handleContextMenuSendBookmarkClick);
            }
        }

        private MenuItem contextMenuItemBookmarkCopyTitle
        {
            get { return MenuManager.CreateMenuItem("Copy Calbenia Title", menuManager.handleMenuCopyBookmarkTitleClick); }
        }

        private MenuItem contextMenuItemBookmarkCopyURL
        {
            get { return MenuManager.CreateMenuItem("Copy Calbenia URL", menuManager.handleMenuCopyBookmarkUrlClick); }
        }

        private MenuItem contextMenuItemBookmarkDelete
        {
            get { return MenuManager.CreateMenuItem("Delete", menuManager.handleMenuDeleteBookmarkClick); }
        }

        private MenuItem contextMenuItemBookmarkAddCalbeniaHere
        {
            get { return MenuManager.CreateMenuItem("Add Calbenia Here", menuManager.handleMenuAddBookmarkHereClick); }
        }

        private MenuItem contextMenuItemBookmarkProps
        {
            get { return MenuManager.CreateMenuItem("Properties", menuManager.handleMenuBookmarkPropertiesClick); }
        }

        private MenuItem contextMenuItemBookmarkSort
        {
            get
            {
                return MenuManager.CreateMenuItem("Sort This Folder", menuManager.handleMenuBookmarkSortClick);
            }
        }

        #endregion
        public BookmarkMenuItem(Bookmark bookmark, bool userIsOwner, bool isInbox, MenuItem parentMenuItem, MenuManager menuManager)
            : base()
        {
            // Stored first because the context-menu properties read menuManager when
            // getContextMenuForBookmark calls them just below.
            this.menuManager = menuManager; 

            Header = bookmark.title;
            ContextMenu = getContextMenuForBookmark(bookmark, userIsOwner, isInbox, parentMenuItem);

            // A new ResourceDictionary is loaded from the Toolbar assembly's MenuItemStyles.xaml
            // for each item, and MenuItemToolbarStyle is taken from it.
            ResourceDictionary dict = new ResourceDictionary();
            dict.Source = new Uri("/Toolbar;component/Styles/MenuItemStyles.xaml", System.UriKind.RelativeOrAbsolute);
            this.Style = (System.Windows.Style)dict["MenuItemToolbarStyle"];

            // An empty TooltipText leaves ToolTip unset, so no empty tip appears.
            if (bookmark.TooltipText != "")
            {
                ToolTip = bookmark.TooltipText;
            }

            if (bookmark.title == "")
            {
                // Bookmark has no title. Set item title to URL
                Header = bookmark.url;
            }

            // Truncation runs after the url fallback, so long urls are cut too: a 60-character
            // header keeps its first 40 characters and gains "...", 43 in all.
            if (Header.ToString().Length > 40)
            {
                Header = Header.ToString().Remove(40) + "...";
            }

            // Tag holds the whole bookmark; MenuItemSortingManager reads its title from here when
            // sorting.
            Tag = bookmark;
            this.Icon = ImageManager.GetImage("Resources/Link_Icon_16x16.png", 16, 16, System.UriKind.Relative);

            // Owned items split into inbox and regular handlers; any item the user does not own
            // gets the shared handler whatever isInbox says.
            if (userIsOwner)
            {
                // User's own calbenias
                if (isInbox)
                {
                    Click += menuManager.handleToolStripMenuInboxBookmarkClick;
                }
                else
                {
                    Click += menuManager.handleToolStripMenuOwnerBookmarkClick;
                }
            }
            else
            {
                // Bookmarks of other users
                Click += menuManager.handleToolStripMenuSharedBookmarkClick;
            }
        }

        /// <summary>
        /// Every bookmark gets open, open-in-tab, open-in-window, send and both copy items; only
        /// owners get Delete and Properties, and Add Calbenia Here only when the item is owned and
        /// not in the inbox.
        /// </summary>
        private ContextMenu getContextMenuForBookmark(Bookmark bookmark, bool userIsOwner, bool isInbox, MenuItem parentMenuItem)
        {
            ContextMenu toReturn = new ContextMenu();

            toReturn.Items.Add(contextMenuItemBookmarkOpen);
            toReturn.Items.Add(contextMenuItemBookmarkOpenNewTab);
            toReturn.Items.Add(contextMenuItemBookmarkOpenNewWindow);

            toReturn.Items.Add(new Separator());
            contextMenuItemBookmarkSend.Tag = bookmark;
            toReturn.Items.Add(contextMenuItemBookmarkSend);
            toReturn.Items.Add(contextMenuItemBookmarkCopyTitle);
            toReturn.Items.Add(contextMenuItemBookmarkCopyURL);

            toReturn.Items.Add(new Separator());

            if (userIsOwner)
            {
                toReturn.Items.Add(contextMenuItemBookmarkDelete);

                if (!isInbox)
                {
                    toReturn.Items.Add(new Separator());
                    toReturn.Items.Add(contextMenuItemBookmarkAddCalbeniaHere);
                }

                toReturn.Items.Add(new Separator());
                toReturn.Items.Add(contextMenuItemBookmarkProps);
            }

            // Called before the sort item is inserted, so the sort item is not yet among the
            // menu's items and keeps the parent menu item as its Tag.
            MenuManager.setTagForContextMenu(toReturn, bookmark);

            // Sort This Folder is put first only for bookmarks inside a folder and only while
            // SortFolderItems is off; with it on, GetActiveSortingMode returns ALPHA and the item
            // is left out.
            if (parentMenuItem != null && !menuManager.SortingManager.SortingActivated)
            {
                // Held in a local so Tag and Insert act on a single read of the property.
                MenuItem sortMenuItem = contextMenuItemBookmarkSort;
                sortMenuItem.Tag = parentMenuItem;
                toReturn.Items.Insert(0, sortMenuItem);
            }

            return toReturn;
        }
    }
}
