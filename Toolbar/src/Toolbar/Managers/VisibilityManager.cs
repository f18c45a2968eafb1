/*
 * Switches the toolbar's menus and buttons between a logged-in and a logged-out layout, and dims
 * or disables the whole control on request. The layout comes from the current ToolbarState, from
 * the user's hide settings, which are read through the master manager, and from the pending
 * request lists in SessionData. SetEnabledState sets every affected item on each call, and in the
 * logged-in case it calls RefreshAlerts so that the alert items match the session lists. Because
 * it writes WPF element properties directly, callers must run it on the thread that owns the
 * toolbar control.
 */
using ToolbarWpf;
using System.Windows;
using PrideTra;

namespace Toolbar.Managers
{
    public class VisibilityManager
    {
        /// <summary>
        /// The control whose named menu items and buttons are shown, hidden, enabled and disabled
        /// here.
        /// </summary>
        private ToolbarUserControl toolbar;
        /// <summary>
        /// Read only for UserSettingsManager.Settings, so the hide flags are looked up again on
        /// each SetEnabledState call rather than cached.
        /// </summary>
        private MasterManager masterManager;


        /// <summary>
        /// Both references are stored as given; no method checks them for null, so they must be set
        /// before any other call.
        /// </summary>
        public VisibilityManager(MasterManager masterManager, ToolbarUserControl toolbar)
        {
            this.masterManager = masterManager;
            this.toolbar = toolbar;
        }

        public void LockToolbar()
        {
            // Disabling the root control blocks input to all its children, and the half opacity
            // gives a visible cue; UnlockToolbar restores both values.
            this.toolbar.IsEnabled = false;
            this.toolbar.Opacity = 0.5;
        }

        public void UnlockToolbar()
        {
            this.toolbar.IsEnabled = true;
            this.toolbar.Opacity = 1;
        }

        /// <summary>
        /// Shows the confirm items only for non-empty pending lists, and the shared separator above
        /// them only if at least one of them is shown.
        /// </summary>
        public void RefreshAlerts()
        {
            // Collapsed first so that either branch below can turn it back on. For example, 0
            // buddy requests and 2 folder invites leave the separator and the folder item visible
            // and the buddy item collapsed.
            this.toolbar.MenuItemSeparator5.Visibility = Visibility.Collapsed;

            if (SessionData.incomingBuddyRequests.Count > 0)
            {
                this.toolbar.MenuItemConfirmPendingBuddyRequests.Visibility = Visibility.Visible;
                this.toolbar.MenuItemSeparator5.Visibility = Visibility.Visible;
            }
            else
            {
                this.toolbar.MenuItemConfirmPendingBuddyRequests.Visibility = Visibility.Collapsed;
            }

            if (SessionData.incomingFolderInvites.Count > 0)
            {
                this.toolbar.MenuItemConfirmPendingFolderInvites.Visibility = Visibility.Visible;
                this.toolbar.MenuItemSeparator5.Visibility = Visibility.Visible;
            }
            else
            {
                this.toolbar.MenuItemConfirmPendingFolderInvites.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Only LoggedIn and LoggedOut are handled. Any other value matches no case and leaves the
        /// toolbar unchanged.
        /// </summary>
        public void SetEnabledState(ToolbarState enabledState)
        {
            switch (enabledState)
            {
                case ToolbarState.LoggedIn:

                    //refresh the alerts
                    RefreshAlerts();

                    // One flag controls both the menu entry and the toolbar button for the random
                    // action.
                    if (this.masterManager.UserSettingsManager.Settings.HideRandom)
                    {
                        this.toolbar.MenuItemVisitRandomCalbenia.Visibility = Visibility.Collapsed;
                        this.toolbar.MenuButtonRandomCalbeniaButton.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        this.toolbar.MenuItemVisitRandomCalbenia.Visibility = Visibility.Visible;
                        this.toolbar.MenuButtonRandomCalbeniaButton.Visibility = Visibility.Visible;
                    }

                    // Each of these hide flags maps to exactly one menu item.
                    if (this.masterManager.UserSettingsManager.Settings.HideRecentlyAdded)
                    {
                        this.toolbar.MenuItemRecentlyAdded.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        this.toolbar.MenuItemRecentlyAdded.Visibility = Visibility.Visible;
                    }

                    if (this.masterManager.UserSettingsManager.Settings.HideRecommended)
                    {
                        this.toolbar.MenuItemRecommendedCalbenias.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        this.toolbar.MenuItemRecommendedCalbenias.Visibility = Visibility.Visible;
                    }

                    if (this.masterManager.UserSettingsManager.Settings.HideTopTen)
                    {
                        this.toolbar.MenuItemTopTen.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        this.toolbar.MenuItemTopTen.Visibility = Visibility.Visible;
                    }

                    // Fixed logged-in layout: the main menu and the add, send and random buttons
                    // are enabled, and the login button is disabled and collapsed. The random
                    // button is enabled even when HideRandom has collapsed it.
                    this.toolbar.MenuCalbenias.IsEnabled = true;
                    this.toolbar.MenuButtonLoginButton.IsEnabled = false;
                    this.toolbar.MenuButtonAddCalbeniaButton.IsEnabled = true;
                    this.toolbar.MenuButtonSendCalbeniaButton.IsEnabled = true;
                    this.toolbar.MenuButtonRandomCalbeniaButton.IsEnabled = true;
                    this.toolbar.MenuCalbenias.Visibility = Visibility.Visible;
                    this.toolbar.MenuButtonLoginButton.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuButtonAddCalbeniaButton.Visibility = Visibility.Visible;
                    this.toolbar.MenuButtonSendCalbeniaButton.Visibility = Visibility.Visible;
                    // Login and register entries are hidden, and the account, import, export and
                    // logout entries are shown.
                    this.toolbar.MenuItemLogin.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuItemRegister.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuItemSeparator1.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemManageCalbenias.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemManageBuddies.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemSearchCalbenias.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemCalbeniaPreferences.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemSeparator2.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemRefreshCalbenias.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemSeparator3.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemImportFromFile.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemEasyImport.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemExportToFile.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemSeparator4.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemCalbeniaHomepage.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemAboutCalbenia.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemLogout.Visibility = Visibility.Visible;

                    break;
                // The alert items are collapsed directly rather than through RefreshAlerts, so any
                // pending requests left in SessionData stay hidden while logged out.
                case ToolbarState.LoggedOut:
                    this.toolbar.MenuItemConfirmPendingBuddyRequests.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuItemConfirmPendingFolderInvites.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuItemSeparator5.Visibility = Visibility.Collapsed;

                    this.toolbar.MenuCalbenias.IsEnabled = false;
                    this.toolbar.MenuButtonLoginButton.IsEnabled = true;
                    this.toolbar.MenuButtonAddCalbeniaButton.IsEnabled = false;
                    this.toolbar.MenuButtonSendCalbeniaButton.IsEnabled = false;
                    this.toolbar.MenuButtonRandomCalbeniaButton.IsEnabled = false;
                    this.toolbar.MenuCalbenias.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuButtonLoginButton.Visibility = Visibility.Visible;
                    this.toolbar.MenuButtonAddCalbeniaButton.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuButtonSendCalbeniaButton.Visibility = Visibility.Collapsed;
                    // Collapsed whatever HideRandom says. The RecentlyAdded, Recommended and
                    // TopTen items are not touched in this case, so they keep the visibility last
                    // set in the LoggedIn case.
                    this.toolbar.MenuButtonRandomCalbeniaButton.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuItemLogin.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemRegister.Visibility = Visibility.Visible;
                    // This separator and the homepage and about entries are visible in both
                    // states.
                    this.toolbar.MenuItemSeparator1.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemManageCalbenias.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuItemManageBuddies.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuItemSearchCalbenias.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuItemCalbeniaPreferences.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuItemSeparator2.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuItemRefreshCalbenias.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuItemSeparator3.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuItemImportFromFile.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuItemEasyImport.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuItemExportToFile.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuItemSeparator4.Visibility = Visibility.Collapsed;
                    this.toolbar.MenuItemCalbeniaHomepage.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemAboutCalbenia.Visibility = Visibility.Visible;
                    this.toolbar.MenuItemLogout.Visibility = Visibility.Collapsed;
                    
                    break;
            }
        }

    }
}
