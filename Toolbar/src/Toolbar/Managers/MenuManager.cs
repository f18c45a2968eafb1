/*
 * Turns the session's bookmark data into WPF menus on the toolbar control, and routes clicks on
 * those menus to MasterManager, the web browser manager or dialogs. RefreshFoldersAndLinks is the
 * entry point: it empties and refills the Inbox, Recently Added and Top Ten submenus, then
 * rebuilds the bookmarks menu tree and the items pinned to the toolbar. BuildItemsForFolder walks
 * the folder tree recursively and records what it puts at the top of MenuCalbenias and on
 * ToolbarMaster, so that the next rebuild can take off exactly those entries. Click handlers find
 * their target through the sender's Tag, which holds a Bookmark, Folder or folder MenuItem.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Input;
using Toolbar.Dialogs;
using System.Windows.Forms;
using System.Linq;
using PrideTra;
using ToolbarWpf;
using ToolbarWpf.MenuItems;
using ToolbarWpf.Managers;
using MenuItem = System.Windows.Controls.MenuItem;
using Menu = System.Windows.Controls.Menu;
using ContextMenu = System.Windows.Controls.ContextMenu;
using MessageBox = System.Windows.Forms.MessageBox;
using Clipboard = System.Windows.Forms.Clipboard;

namespace Toolbar.Managers
{
    /// <summary>
    /// Keeps the menus in step with SessionData; a rebuild must go through RefreshFoldersAndLinks
    /// or BuildBookmarksMenuTree so that the tracking lists and the visible items stay in
    /// agreement.
    /// </summary>
    public class MenuManager
    {
        private MenuItemSortingManager sortingManager;
        private ToolbarWpf.ToolbarUserControl toolbar;
        private MasterManager masterManager;

        /// <summary>
        /// Every bookmark item built in the last tree rebuild, including the separate toolbar
        /// copies of pinned bookmarks, collected so that favicons can be set on all of them in one
        /// call.
        /// </summary>
        private List<MenuItem> bookmarkMenuItems;
        /// <summary>
        /// Top-level entries this class added to MenuCalbenias, folders, bookmarks and the add-here
        /// item alike, so that ClearUserCalbeniasMenuItems can remove them and leave other entries
        /// of that menu in place.
        /// </summary>
        private List<MenuItem> calbeniasMenuItems;
        /// <summary>
        /// Separators added at the top level of MenuCalbenias, tracked apart from the items because
        /// a Separator is not a MenuItem.
        /// </summary>
        private List<Separator> calbeniasMenuSeparators;

        /// <summary>
        /// The Menu wrappers placed on ToolbarMaster, one per pinned folder or bookmark;
        /// ClearUserToolbarMenuItems removes exactly these.
        /// </summary>
        private List<Menu> userToolbarMenus;

        public MenuItemSortingManager SortingManager { get { return sortingManager; } }

        private FaviconManager FaviconManager = new FaviconManager();

        //konstruktor
        public MenuManager(MasterManager masterManager, ToolbarUserControl toolbar)
        {
            // The sorting manager is built from the same MasterManager, so its sorting mode and
            // on/off state come from there.
            this.masterManager = masterManager;
            sortingManager = new MenuItemSortingManager(masterManager);
            this.toolbar = toolbar;
            calbeniasMenuItems = new List<MenuItem>();
            calbeniasMenuSeparators = new List<Separator>();
            userToolbarMenus = new List<Menu>();
            bookmarkMenuItems = new List<MenuItem>();
        }//konkonstruktor


        /// <summary>
        /// Wraps a plain EventHandler in a RoutedEventHandler so that callers with a non-routed
        /// handler can still attach it to the WPF Click event.
        /// </summary>
        public static MenuItem CreateMenuItem(string header, EventHandler onClick)
        {
            MenuItem menuItem = new MenuItem();
            menuItem.Header = header;
            menuItem.Click += new RoutedEventHandler(onClick);
            return menuItem;
        }//kon createmenuitem

        /// <summary>
        /// Copies one tag onto every MenuItem of a context menu; this is how the context-menu
        /// handlers below learn their target, since each reads the Tag of the item that was
        /// clicked. Separators and other non-MenuItem entries are skipped.
        /// </summary>
        public static void setTagForContextMenu(ContextMenu menu, object tag)
        {
            foreach (var menuItem in menu.Items)
            {
                if (menuItem is MenuItem)
                {
                    MenuItem item = menuItem as MenuItem;
                    item.Tag = tag;
                }
            }//kon foreach
        }//kon set tag


        //recreate folders(Inbox) and links(Recently added, top 10) in the menus
        public void RefreshFoldersAndLinks()
        {
            // The three fixed submenus come first; BuildBookmarksMenuTree clears and rebuilds both
            // the bookmarks menu and the toolbar wrappers, so it can run again without duplicating
            // entries.
            BuildInbox();
            BuildRecentlyAdded();
            BuildTopTen();
            BuildBookmarksMenuTree();
        }//kon refresh folders and links

        //remove the bookmakrs from toolbars
        public void ClearUserCalbeniasMenuItems()
        {
            try
            {
                // Removing items that are no longer in the menu is harmless; the lists are cleared
                // only when both loops finish, so after an exception the old entries are still
                // tracked.
                foreach (MenuItem menuItem in calbeniasMenuItems)
                {
                    toolbar.MenuCalbenias.Items.Remove(menuItem);
                }
                foreach (Separator menuSeparator in calbeniasMenuSeparators)
                {
                    toolbar.MenuCalbenias.Items.Remove(menuSeparator);
                }

                calbeniasMenuItems.Clear();
                calbeniasMenuSeparators.Clear();
            }
            catch (Exception ex)
            {
                // Any failure here is shown to the user and swallowed, so the rebuild that called
                // this method carries on.
                System.Windows.MessageBox.Show(ex.Message);
            }


        }//kon clear items

        public void ClearUserToolbarMenuItems()
        {
            // Each wrapper is emptied before it is detached, which frees its single MenuItem so
            // that it is no longer held by this Menu.
            foreach (var menu in userToolbarMenus)
            {
                menu.Items.Clear();
                toolbar.ToolbarMaster.Items.Remove(menu);
            }

            userToolbarMenus.Clear();

        }//kon clear toolbar items

        /// <summary>
        /// Adds straight to MenuCalbenias and records the item; no separate tracking step is needed
        /// afterwards.
        /// </summary>
        private void AddItemToCalbeniasMenu(MenuItem item)
        {
            calbeniasMenuItems.Add(item);
            toolbar.MenuCalbenias.Items.Add(item);
        }//kon AddItemToCalbeniasMenu

        /// <summary>
        /// Each pinned item gets its own Menu wrapper, so it shows as a separate top-level button
        /// on ToolbarMaster instead of inside a single shared menu.
        /// </summary>
        private void AddItemToCalbeniasToolbar(MenuItem item)
        {
            var menuWrapper = GetMenuWrapperForMenuItem(item);
            userToolbarMenus.Add(menuWrapper);
            toolbar.ToolbarMaster.Items.Add(menuWrapper);
        }//kon AddItemToToolbar

        /// <summary>
        /// The style is looked up through the toolbar control's resources; a wrapper holds exactly
        /// one item.
        /// </summary>
        private Menu GetMenuWrapperForMenuItem(MenuItem item)
        {
            var menu = new Menu();
            menu.Style = (Style)toolbar.FindResource("MenuToolbarStyle");
            menu.Items.Add(item);
            return menu;
        }//kon getMenu


        private void BuildInbox()
        {
            //remove all old inbox items
            toolbar.MenuItemInbox.Items.Clear();

            // Collected alongside the menu so that favicons are set in one batch after all items
            // exist.
            List<MenuItem> inboxMenuItems = new List<MenuItem>();

            //links
            foreach (Bookmark bookmark in SessionData.inboxBookmarks)
            {
                // Inbox items are built with both flags true, the same pair that the inbox click
                // handler passes on, and with MenuItemInbox as their parent.
                var item = new BookmarkMenuItem(bookmark, true, true, toolbar.MenuItemInbox, this);
                toolbar.MenuItemInbox.Items.Add(item);
                inboxMenuItems.Add(item);
            }//kon foreach inbox links

            FaviconManager.SetMenuItemFavicons(inboxMenuItems);

            //add remove all inbox items if inbox has at least 1 bookmark
            if (SessionData.inboxBookmarks.Count >= 1)
            {
                Separator separator = new Separator();
                MenuItem item = new MenuItem();
                item.Style = (Style)toolbar.FindResource("MenuItemToolbarStyle");
                item.Header = "Remove All Inbox Items";
                item.Click += handleInboxRemoveAllClick;
                toolbar.MenuItemInbox.Items.Add(separator);
                toolbar.MenuItemInbox.Items.Add(item);
            }//kon if

        }//kon BuildInbox

        /// <summary>
        /// Rebuilt from scratch on each refresh; the items are not sorted, so they appear in the
        /// order of SessionData.recentlyAddedBookmarks.
        /// </summary>
        private void BuildRecentlyAdded()
        {
            //remove all old recent bookmarks
            toolbar.MenuItemRecentlyAdded.Items.Clear();

            List<MenuItem> recentMenuItems = new List<MenuItem>();

            foreach (RecentlyAddedBookmark bookmark in PrideTra.SessionData.recentlyAddedBookmarks)
            {
                // Built with both flags false, so these items take the non-owner, non-inbox path
                // of BookmarkMenuItem.
                var item = new BookmarkMenuItem(bookmark, false, false, toolbar.MenuItemRecentlyAdded, this);
                toolbar.MenuItemRecentlyAdded.Items.Add(item);
                recentMenuItems.Add(item);
            }//kon recently added items

            FaviconManager.SetMenuItemFavicons(recentMenuItems);
        }//kon BuildRecentlyAdded

        /// <summary>
        /// Same pattern as BuildRecentlyAdded, fed by SessionData.topTenBookmarks and kept in that
        /// list's order.
        /// </summary>
        private void BuildTopTen()
        {
            //remove all old top ten bookmarks
            toolbar.MenuItemTopTen.Items.Clear();

            List<MenuItem> topTenMenuItems = new List<MenuItem>();

            foreach (Top10Bookmark bookmark in PrideTra.SessionData.topTenBookmarks)
            {
                var item = new BookmarkMenuItem(bookmark, false, false, toolbar.MenuItemTopTen, this);
                toolbar.MenuItemTopTen.Items.Add(item);
                topTenMenuItems.Add(item);
            }//kon top ten items

            FaviconManager.SetMenuItemFavicons(topTenMenuItems);
        }//kon topTen

        //build the bookmarks section
        private void BuildBookmarksMenuTree()
        {
            // Both clears must run before building, or the old top-level entries and toolbar
            // wrappers would stay next to the new ones.
            ClearUserCalbeniasMenuItems();
            ClearUserToolbarMenuItems();
            // A new list rather than Clear, so each rebuild starts its favicon batch from empty.
            bookmarkMenuItems = new List<MenuItem>();

            Folder rootFolder = SessionData.userBookmarksTree;
            List<MenuItem> toolbarItems = new List<MenuItem>();
            // Passing MenuCalbenias as the parent makes the top level count as the bookmarks menu
            // inside BuildItemsForFolder; toolbarItems collects the pinned copies found at any
            // depth.
            BuildItemsForFolder(toolbar.MenuCalbenias, rootFolder, false, false, toolbarItems, sortingManager.GetActiveSortingMode());

            // The pinned items are sorted only when sorting is switched on, independent of the
            // sort mode used inside the menu.
            if (sortingManager.SortingActivated)
            {
                sortingManager.Sort(toolbarItems);
            }

            // Two passes put every pinned folder on the toolbar before any pinned bookmark,
            // keeping the sorted order within each group. Example: pinned items sorted as
            // [bookmark B, folder F, bookmark A] end up as F, B, A. An item whose Tag is neither a
            // Folder nor a Bookmark is not placed.
            foreach (var item in toolbarItems)
            {
                if (item.Tag is Folder)
                {
                    AddItemToCalbeniasToolbar(item);
                }
            }//kon foreach

            foreach (var item in toolbarItems)
            {
                if (item.Tag is Bookmark)
                {
                    AddItemToCalbeniasToolbar(item);
                }

            }//kon foreach

            // Runs after all items exist, so the toolbar copies of pinned bookmarks get favicons
            // too.
            FaviconManager.SetMenuItemFavicons(bookmarkMenuItems);
        }//kon build bookmarks

        /// <summary>
        /// Builds one folder level recursively: child folders first, then bookmarks, then a
        /// separator and "Add Calbenia Here" unless isInbox is set. forToolbar is true while
        /// building the separate copy of a pinned folder, so pinned items inside that copy are not
        /// pinned a second time.
        /// </summary>
        private void BuildItemsForFolder(MenuItem parentItem, Folder parentFolder, bool forToolbar, bool isInbox, List<MenuItem> toolbarItems, MenuItemSortMode sortMode)
        {
            // Only the top level of the bookmarks menu is recorded in calbeniasMenuItems and
            // calbeniasMenuSeparators. Nested items go away with their parent folder item, and
            // entries in MenuCalbenias that this class never added are left alone.
            bool isBookmarkMenu = parentItem == toolbar.MenuCalbenias; //necessary to check this in order to remove the bookmarks menu in certain circumstances
            // Folders and bookmarks are gathered apart so each group can be sorted on its own and
            // all folders land above all bookmarks.
            List<MenuItem> menuFolders = new List<MenuItem>();
            List<MenuItem> menuBookmarks = new List<MenuItem>();

            //handle folders
            foreach (Folder childFolder in parentFolder.childFolders)
            {
                // Ownership of a folder is decided by its own ownerName matching the logged-in
                // user.
                bool userOwnsFolder = childFolder.ownerName == SessionData.username;

                FolderMenuItem item = new FolderMenuItem(childFolder, userOwnsFolder, this);
                // The menu copy is always built, one sort level down; forToolbar is passed on
                // unchanged, so pinned items are still picked up at any depth unless this branch
                // is already inside a toolbar copy.
                BuildItemsForFolder(item, childFolder, forToolbar, isInbox, toolbarItems, MenuItemSortingManager.GetChildSortMode(sortMode));
                // A pinned folder gets a second, independent FolderMenuItem with its own subtree,
                // because one WPF element cannot sit in two places; forToolbar true inside that
                // copy stops its pinned children from being collected a second time.
                if (childFolder.toolbarPosition == 1 && forToolbar == false)
                {
                    var toolbarItem = new FolderMenuItem(childFolder, userOwnsFolder, this);
                    BuildItemsForFolder(toolbarItem, childFolder, true, isInbox, toolbarItems, MenuItemSortingManager.GetChildSortMode(sortMode));
                    toolbarItems.Add(toolbarItem);
                }//kon if

                menuFolders.Add(item);
            }//kon foreach folder

            //build items for bookmakr links
            foreach (Bookmark bookmark in parentFolder.childBookmarks)
            {
                // A bookmark's ownership follows the folder that holds it, not anything on the
                // bookmark itself.
                bool userOwnsBookmark = (parentFolder.ownerName == SessionData.username);

                MenuItem item = new BookmarkMenuItem(bookmark, userOwnsBookmark, isInbox, parentItem, this);
                if (bookmark.toolbarPosition == 1 && forToolbar == false)
                {
                    // The toolbar copy of a pinned bookmark gets a null parent item, since it
                    // lives in its own wrapper on ToolbarMaster rather than under a folder.
                    var toolbarItem = new BookmarkMenuItem(bookmark, userOwnsBookmark, isInbox, null, this);
                    toolbarItems.Add(toolbarItem);
                    bookmarkMenuItems.Add(toolbarItem);
                }//kon add to toolbar if

                menuBookmarks.Add(item);
                bookmarkMenuItems.Add(item);

            }//kon foreach bookmark


            //sort folders and bookmakrs
            if (sortMode != MenuItemSortMode.NONE)
            {
                sortingManager.Sort(menuFolders);
                sortingManager.Sort(menuBookmarks);
            }//end if

            //add items into calbenias menu
            foreach (MenuItem folderMenuItem in menuFolders)
            {
                parentItem.Items.Add(folderMenuItem);
                // Only top-level entries are tracked; nested ones are removed along with their
                // parent folder item.
                if (isBookmarkMenu)
                    calbeniasMenuItems.Add(folderMenuItem);
            }//end foreach            
            foreach (MenuItem bookmarkMenuItem in menuBookmarks)
            {
                parentItem.Items.Add(bookmarkMenuItem);
                if (isBookmarkMenu)
                    calbeniasMenuItems.Add(bookmarkMenuItem);
            }//end foreach

            //add 'Add Bookmark Here' menu item if not an inbox folder
            if (isInbox == false)
            {
                var addHereSeparator = new Separator();
                MenuItem addHereItem = new MenuItem();
                addHereItem.Style = (Style)toolbar.FindResource("MenuItemToolbarStyle");
                addHereItem.Header = "Add Calbenia Here";
                // The tag carries the target folder, which handleToolStripMenuAddBookmarkHereClick
                // reads back.
                addHereItem.Tag = parentFolder;
                addHereItem.Click += handleToolStripMenuAddBookmarkHereClick;
                parentItem.Items.Add(addHereSeparator);
                parentItem.Items.Add(addHereItem);
                if (isBookmarkMenu)
                {
                    calbeniasMenuSeparators.Add(addHereSeparator);
                    calbeniasMenuItems.Add(addHereItem);
                }//end if             
            }//end if
        }//kon buildItemsForFolder


        //methods for handling clicks on menus
        public void handleToolStripMenuRecentlyAddedBookmarkClick(object sender, MouseButtonEventArgs e)
        {
            RecentlyAddedBookmark recentlyAddedBookmark = (RecentlyAddedBookmark)GetTag(sender);
            // Handles a mouse-button event, so navigation only happens when the left button is
            // pressed; other buttons do nothing here.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                masterManager.WebBrowserManager.NavigateToUrl(recentlyAddedBookmark.url);
            }
        }//kon recently added click
        public void handleToolStripMenuTop10BookmarkClick(object sender, MouseButtonEventArgs e)
        {
            Top10Bookmark top10Bookmark = (Top10Bookmark)GetTag(sender);
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                masterManager.WebBrowserManager.NavigateToUrl(top10Bookmark.url);
            }
        }//kon top10 click


        public void handleToolStripMenuInboxBookmarkClick(object sender, EventArgs e)
        {
            // The three variants differ only in the flags they pass; every variant ends up
            // navigating to the tagged bookmark.
            handleToolStripMenuBookmarkClick(sender, e, true, true);
        }//kon handle inbox click

        public void handleToolStripMenuOwnerBookmarkClick(object sender, EventArgs e)
        {
            handleToolStripMenuBookmarkClick(sender, e, true, false);
        }//kon handle userowned click

        public void handleToolStripMenuSharedBookmarkClick(object sender, EventArgs e)
        {
            handleToolStripMenuBookmarkClick(sender, e, false, false);
        }//kon handle sharedBookmark click

        public void handleToolStripMenuBookmarkClick(object sender, EventArgs e, bool userOwnsBookmark, bool isInbox) //clicks on the bookmarks displayed in the Calbenias drop down
        {
            Bookmark bookmark = (Bookmark)GetTag(sender);
            // This overload takes the Bookmark object itself, whereas the recently-added and
            // top-ten handlers pass only the url.
            masterManager.WebBrowserManager.NavigateToUrl(bookmark);
        }//end handleToolStripMenuBookmarkItemClick

        public void handleToolStripMenuFolderClick(object sender, EventArgs e) //clicks on the folders displayed in the Calbenias drop down
        {
            Folder folder = (Folder)GetTag(sender);
            bool userOwnFolder = (folder.ownerName == SessionData.username);
        }//end HandleToolSTripMenuFolderClick



        public void handleToolStripMenuAddBookmarkHereClick(object sender, EventArgs e)
        {
            Folder parentFolder = (Folder)GetTag(sender);
            masterManager.AddCalbeniaToFolder(parentFolder);
        }//kon


        public void handleInboxRemoveAllClick(object sender, EventArgs e)
        {
            // Uses the Windows Forms MessageBox, imported under the plain name at the top of the
            // file.
            DialogResult confirmResult = MessageBox.Show("Are you sure you want to remove all inbox items?",
                                                    "Confirm",
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (confirmResult == DialogResult.Yes)
            {
                //remove inbox nodes
                foreach (var bookmark in SessionData.inboxBookmarks)
                {
                    masterManager.AddNodeActionDeleteLinkRequest(bookmark.id.ToString());
                }//end foreach
                masterManager.SendRequests();
            }
        }

        //context menu handlers
        public void handleMenuOpenBookmarkClick(object sender, EventArgs e)
        {
            Bookmark bookmark = (Bookmark)GetTag(sender);
            masterManager.WebBrowserManager.NavigateToUrl(bookmark);
        }//kon handle open

        public void handleMenuOpenBookmarkInNewTabClick(object sender, EventArgs e)
        {
            Bookmark bookmark = (Bookmark)GetTag(sender);
            masterManager.WebBrowserManager.NavigateToUrlInNewTab(bookmark.url);
        }//kon handle open in new tab

        public void handleMenuOpenBookmarkInNewWindowClick(object sender, EventArgs e)
        {
            Bookmark bookmark = (Bookmark)GetTag(sender);
            masterManager.WebBrowserManager.NavigateToUrlInNewWindow(bookmark.url);
        }//kon handle open in new window

        public void handleMenuCopyBookmarkTitleClick(object sender, EventArgs e)
        {
            Bookmark bookmark = (Bookmark)GetTag(sender);
            Clipboard.SetDataObject(bookmark.title, true);
        }//kon handle copy title

        public void handleMenuCopyBookmarkUrlClick(object sender, EventArgs e)
        {
            Bookmark bookmark = (Bookmark)GetTag(sender);
            Clipboard.SetDataObject(bookmark.url, true);
        }//kon handle copy url

        public void handleMenuDeleteBookmarkClick(object sender, EventArgs e)
        {
            Bookmark bookmark = (Bookmark)GetTag(sender);
            masterManager.DeleteBookmark(bookmark);
        }//kon handle delete bookmark

        public void handleMenuAddBookmarkHereClick(object sender, EventArgs e)
        {
            Bookmark bookmark = (Bookmark)GetTag(sender);
            // Adds to the folder that holds this bookmark, found through its parent folder id,
            // instead of to a folder carried in the tag.
            masterManager.AddCalbeniaToFolder(masterManager.GetFolderWithId(bookmark.linkFolderParentId));
        }//kon add bookmark here

        public void handleMenuBookmarkPropertiesClick(object sender, EventArgs e)
        {
            Bookmark bookmark = (Bookmark)GetTag(sender);
            // ShowDialog blocks until the properties dialog closes.
            AddCalbeniaDialog form = new AddCalbeniaDialog(bookmark, masterManager);
            form.ShowDialog();
        }//kon handle properties

        /// <summary>
        /// Re-sorts the children of one folder item in place without rebuilding it: folders go
        /// first, then bookmarks, and both are put back where the first of them used to be, so
        /// separators and the add-here entry after them keep their places.
        /// </summary>
        public void SortFolder(MenuItem folderItem)
        {
            if (folderItem == null)
                return;

            // Int32.MaxValue means no folder or bookmark child has been seen yet; when none exists
            // the lists stay empty and nothing is inserted.
            int firstChildPosition = Int32.MaxValue;

            List<MenuItem> childFolders = new List<MenuItem>();
            List<MenuItem> childBookmarks = new List<MenuItem>();

            //find index of child folders and links
            for (int i = 0; i < folderItem.Items.Count; i++)
            {
                object item = folderItem.Items[i];
                if (item is Separator)
                    continue;

                // Only BookmarkMenuItem and FolderMenuItem children take part; any other entry
                // keeps its index.
                if (!(item is BookmarkMenuItem) && !(item is FolderMenuItem))
                    continue;

                // Records the index of the first sortable child, where the sorted block will be
                // inserted. Example: with [F2, F1, B2, B1, separator, add-here], this is 0; after
                // sorting, the four items go back at indices 0 to 3 and the separator and add-here
                // item follow them.
                if (firstChildPosition == Int32.MaxValue)
                    firstChildPosition = i;

                if (item is BookmarkMenuItem)
                    childBookmarks.Add(item as MenuItem);
                else if (item is FolderMenuItem)
                    childFolders.Add(item as MenuItem);
            }//end for

            //sort items
            sortingManager.Sort(childFolders);
            sortingManager.Sort(childBookmarks);

            //remove the items
            foreach (MenuItem childFolder in childFolders)
            {
                // All sortable children are removed before any are inserted, so the insert
                // positions count from the first child's old index without the old copies in the
                // way.
                folderItem.Items.Remove(childFolder);
            }
            foreach (MenuItem childBookmark in childBookmarks)
            {
                folderItem.Items.Remove(childBookmark);
            }//end foreach

            //insert them back in the sorted order
            int newPosition = firstChildPosition;
            foreach (MenuItem childFolder in childFolders)
            {
                // Folders are inserted first and bookmarks after them, whatever their order in the
                // folder before.
                folderItem.Items.Insert(newPosition++, childFolder);
            }
            foreach (MenuItem childBookmark in childBookmarks)
            {
                folderItem.Items.Insert(newPosition++, childBookmark);
            }//end foreach

        }//end SortFolder

        public void handleMenuBookmarkSortClick(object sender, EventArgs e)
        {
            // Unlike most handlers, here the tag is the folder's MenuItem, not a Folder, because
            // SortFolder works on menu items.
            MenuItem folderItem = (MenuItem)GetTag(sender);
            this.SortFolder(folderItem);
        }//kon sort folder

        public void handleContextMenuFolderAddCalbeniaToFolderClick(object sender, EventArgs e)
        {
            Folder folder = (Folder)GetTag(sender);
            masterManager.AddCalbeniaToFolder(folder);
        }//kon add bookmark here

        public void handleContextMenuSendBookmarkClick(object sender, EventArgs e) //für das kontext Menü
        {
            Bookmark bookmark = (Bookmark)GetTag(sender);
            SendDialog form = new SendDialog(bookmark, masterManager);
            form.ShowDialog();
        }//kon handle send

        public void handleContextMenuFolderOpenInTabsClick(object sender, EventArgs e) //für das Kontext Menü
        {
            Folder folder = (Folder)GetTag(sender);
            // More than 30 bookmarks, counted across all nested folders, requires confirmation;
            // exactly 30 opens without asking. Each bookmark opens in its own new tab.
            if (folder.GetAllNestedBookmarks().Count > 30) //check wieviele bookmarks da drin sind
            {
                DialogResult confirmResult = MessageBox.Show("Opening up this many tabs may cause browser to crash. Are you sure you want to continue?",
                                                   "Confirm",
                                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (confirmResult == DialogResult.Yes)
                {
                    foreach (Bookmark bookmark in folder.GetAllNestedBookmarks())
                    {
                        masterManager.WebBrowserManager.NavigateToUrlInNewTab(bookmark.url);
                    }
                }//kon confirm
            }
            else
            {
                foreach (Bookmark bookmark in folder.GetAllNestedBookmarks())
                {

                    masterManager.WebBrowserManager.NavigateToUrlInNewTab(bookmark.url);
                }
            }
        }//kon open in tabs

        public void handleContextMenuFolderDeleteFolderClick(object sender, EventArgs e)
        {
            Folder folder = (Folder)GetTag(sender);
            masterManager.DeleteFolder(folder);
        }//kon remove folder

        public void handleContextMenuInviteBuddiesClick(object sender, EventArgs e) //Für das Kontext-Menü
        {
            Folder folder = (Folder)GetTag(sender);
            masterManager.InviteBuddies(folder);
        }//kon invite buddies

        public void handleContextMenuFolderPropertiesClick(object sender, EventArgs e)
        {
            Folder folder = (Folder)GetTag(sender);
            FolderPropertiesDialog folderPropertiesDialog = new FolderPropertiesDialog(folder, masterManager);
            // Show, not ShowDialog, so the folder properties window does not block the toolbar.
            folderPropertiesDialog.Show();
        }//kon folder properties

        public void handleContextMenuFolderUnsubscribeClick(object sender, EventArgs e)
        {
            Folder folder = (Folder)GetTag(sender);
            masterManager.UnsubscribeFromFolder(folder);
        }//kon unsubscribe

        public void handleContextMenuFolderStopSharing(object sender, EventArgs e)
        {
            Folder folder = (Folder)GetTag(sender);
            masterManager.StopSharingFolder(folder);
        }//kon stop sharing

        public void handleContextMenuFolderSortClick(object sender, EventArgs e)
        {
            // Same as handleMenuBookmarkSortClick: the tag has to be the folder's MenuItem.
            MenuItem folderItem = (MenuItem)GetTag(sender);
            this.SortFolder(folderItem);
        }//kon sort folder


        /// <summary>
        /// Every handler reads its target through this method; a sender that is not a MenuItem
        /// gives null, which the callers cast without checking.
        /// </summary>
        private object GetTag(object sender)
        {
            if (sender is MenuItem)
                return (sender as MenuItem).Tag;
            else
                return null;
        }//kon get Tag


    }//kon class
}//kon namespace
