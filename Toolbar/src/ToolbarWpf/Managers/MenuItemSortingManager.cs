/*
 * Decides from the user's SortFolderItems setting whether folder contents should be sorted, and
 * sorts lists of menu items alphabetically by the name of the bookmark or folder held in each
 * item's Tag. GetActiveSortingMode and SortingActivated read the setting on every call, so a
 * changed setting counts at the next call without rebuilding the manager, and GetChildSortMode
 * passes a parent's mode on to its children.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using PrideTra;
using ToolbarWpf.MenuItems;
using ToolbarWpf.Managers;
using Toolbar.Managers;


namespace ToolbarWpf.Managers
{
    public class MenuItemSortingManager
    {
        private MasterManager masterManager;

        public MenuItemSortingManager(MasterManager masterManager)
        {
            this.masterManager = masterManager;
        }

        /// <summary>
        /// ALPHA and NONE are passed on unchanged; any other enum value falls out of the switch and
        /// becomes NONE.
        /// </summary>
        public static MenuItemSortMode GetChildSortMode(MenuItemSortMode parentSortMode)
        {
            switch (parentSortMode)
            {
                case MenuItemSortMode.ALPHA:
                    return MenuItemSortMode.ALPHA;
                case MenuItemSortMode.NONE:
                    return MenuItemSortMode.NONE;
            }
            return MenuItemSortMode.NONE;
        }

        public MenuItemSortMode GetActiveSortingMode()
        {
            if (masterManager.UserSettingsManager.Settings.SortFolderItems)
            {
                return MenuItemSortMode.ALPHA;
            }
            return MenuItemSortMode.NONE;
        }

        public bool SortingActivated
        {
            get
            {
                return (GetActiveSortingMode() != MenuItemSortMode.NONE);
            }
        }

        /// <summary>
        /// Sorts in place with List.Sort, which is not stable, comparing names with the
        /// culture-sensitive string.CompareTo.
        /// </summary>
        public void Sort(List<MenuItem> items){
            items.Sort(CompareMenuItems);
        }

        private static int CompareMenuItems(MenuItem item1, MenuItem item2)
        {
            return GetName(item1).CompareTo(GetName(item2));
        }

        /// <summary>
        /// Names come from the Tag, not the Header, so the 40-character truncation and the owner or
        /// sharing suffixes put on headers do not change the order. A null item, or one whose Tag
        /// is neither Bookmark nor Folder, gets an empty name, which orders before any non-empty
        /// name.
        /// </summary>
        private static string GetName(MenuItem item)
        {
            if (item == null)
            {
                return "";
            }

            string itemName = "";
           
            if (item.Tag is Bookmark)
            {
                itemName = (item.Tag as Bookmark).title;
            }
            else if (item.Tag is Folder)
            {
                itemName = (item.Tag as Folder).name;
            }

            return itemName;
        }

    }
}
