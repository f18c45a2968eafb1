using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalbeniaController;
using PrideTra;
using PrideTra.ApiResponses;
using SHDocVw;
using Toolbar.Dialogs;
using ToolbarWpf;
using ToolbarWpf.Managers;
using ToolbarWpf.MenuItems;
using MenuItem = System.Windows.Controls.MenuItem;
using Separator = System.Windows.Controls.Separator;
using MessageBox = System.Windows.Forms.MessageBox;

namespace Toolbar.Managers
{
    /// <summary>
    /// The hub of the toolbar: owns the controller and the managers, queues requests on the
    /// controller's RequestManager, sends them and applies what came back to the toolbar.
    /// </summary>
    public class MasterManager : IRequestManager
    {
        private Controller controller;
        private ToolbarUserControl toolbar;

        private UserSettingsManager userSettingsManager;
        private WebBrowserManager webBrowserManager;
        private VisibilityManager visibilityManager;
        private MenuManager menuManager;
        private SearchManager searchManager;
        private HotKeyManager hotKeyManager;

        private FaviconManager faviconManager = new FaviconManager();

        public UserSettingsManager UserSettingsManager { get { return userSettingsManager; } }
        public WebBrowserManager WebBrowserManager { get { return webBrowserManager; } }
        public SearchManager SearchManager { get { return searchManager; } }

        //konstruktor
        public MasterManager(ToolbarUserControl toolbar, InternetExplorer internetExplorer)
        {
            this.toolbar = toolbar;
            controller = new Controller();

            userSettingsManager = new UserSettingsManager();
            webBrowserManager = new WebBrowserManager(internetExplorer);
            visibilityManager = new VisibilityManager(this, toolbar);
            menuManager = new MenuManager(this, toolbar);
            searchManager = new SearchManager(this);
            hotKeyManager = new HotKeyManager(this);
        }//kon konstruktor

        /// <summary>
        /// Sets the managers going: settings (and Globals.Host from them), the layout for the
        /// current session (logged out at a fresh start), the hotkeys, the search database and the
        /// DataChanged subscription that follows a session's end.
        /// </summary>
        public void Setup()
        {
            userSettingsManager.Load();
            Globals.Host = userSettingsManager.Settings.Host;

            ApplySessionData();
            ResetRecommendedMenu();

            hotKeyManager.Setup();
            searchManager.Setup();

            SessionData.SubscribeToDataChangedEvent(SessionData_DataChanged);
        }//kon setup

        /// <summary>
        /// Called once the toolbar is shown: with "Keep me logged in" the kept login is sent again.
        /// </summary>
        public void LoginAtStart()
        {
            UserSettings settings = userSettingsManager.Settings;
            if (settings.SaveLoginInfo && settings.Username != "" && !SessionData.loggedIn)
            {
                AddLoginRequest(settings.Username, settings.Password, Globals.KeepCookie, Globals.Encrypted);
                SendRequests();
            }
        }//kon login at start

        /// <summary>
        /// Releases the keyboard hook.
        /// </summary>
        public void Cleanup()
        {
            hotKeyManager.Cleanup();
        }//kon cleanup

        #region Sending

        public void SendRequests()
        {
            SendRequests(null);
        }

        /// <summary>
        /// Sends the queue on a worker thread; callback runs after the toolbar is updated. Before
        /// login only a queue that starts with a login may go out; any other is dropped.
        /// </summary>
        public void SendRequests(EventHandler callback)
        {
            if (!controller.RequestManager.HasPermissionToSendRequests())
            {
                controller.RequestManager.ClearRequests();
                return;
            }

            if (controller.RequestManager.HasLengthyRequestsQueued())
            {
                visibilityManager.LockToolbar();
            }

            controller.SendRequests(HandleError, HandleGuiUpdate, callback);
        }//kon send requests

        /// <summary>
        /// Sends the queue on the calling thread and returns once the toolbar is updated.
        /// </summary>
        public void SendRequestsNonThreaded()
        {
            if (!controller.RequestManager.HasPermissionToSendRequests())
            {
                controller.RequestManager.ClearRequests();
                return;
            }

            if (controller.RequestManager.HasLengthyRequestsQueued())
            {
                visibilityManager.LockToolbar();
            }

            controller.SendRequestsNonThreaded(HandleError, HandleGuiUpdate);
        }//kon send requests non threaded

        /// <summary>
        /// The sender is the error message. It may come from the worker thread, so the message is
        /// shown on the toolbar's thread.
        /// </summary>
        private void HandleError(object sender, EventArgs e)
        {
            string message = sender as string;
            toolbar.Dispatcher.BeginInvoke(new Action(delegate
            {
                MessageBox.Show(message, "Calbenia", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }));
        }//kon handle error

        /// <summary>
        /// Runs after every send, whether it ended normally or at an error.
        /// </summary>
        private void HandleGuiUpdate(object sender, EventArgs e)
        {
            toolbar.Dispatcher.Invoke(new Action(UpdateToolbar));
        }//kon handle gui update

        private void UpdateToolbar()
        {
            visibilityManager.UnlockToolbar();
            ApplySessionData();

            List<string> sentRequestTags = controller.ResponseManager.SentRequestTags;

            // The host and the login choice were set by the login dialog; they are kept, with the
            // login itself when "Keep me logged in" was chosen, once the login has worked.
            if (sentRequestTags.Contains("Login"))
            {
                UserSettings settings = userSettingsManager.Settings;
                settings.Username = settings.SaveLoginInfo ? SessionData.loginRequest.clientName : "";
                settings.Password = settings.SaveLoginInfo ? SessionData.loginRequest.clientPass : "";
                userSettingsManager.Save();
            }

            if (sentRequestTags.Contains("GetRecommendedBookmarks"))
            {
                GetRecommendedBookmarksResponse recommendedResponse = FindResponse<GetRecommendedBookmarksResponse>();
                if (recommendedResponse != null)
                {
                    BuildRecommendedMenu(recommendedResponse.recommendedBookmarks);
                }
            }

            if (sentRequestTags.Contains("GetRandomBookmark"))
            {
                GetRandomBookmarkResponse randomResponse = FindResponse<GetRandomBookmarkResponse>();
                if (randomResponse != null && randomResponse.randomBookmark.url != "")
                {
                    webBrowserManager.NavigateToUrl(randomResponse.randomBookmark.url);
                }
                else
                {
                    MessageBox.Show("No random Calbenia was found.", "Calbenia");
                }
            }
        }//kon update toolbar

        /// <summary>
        /// The last successful response of the given type in the last send run.
        /// </summary>
        private T FindResponse<T>() where T : ApiBaseResponse
        {
            List<ApiBaseResponse> responses = controller.ResponseManager.Responses;
            for (int i = responses.Count - 1; i >= 0; i--)
            {
                T response = responses[i] as T;
                if (response != null && response.wasSuccessful)
                {
                    return response;
                }
            }
            return null;
        }//kon find response

        /// <summary>
        /// Layout, menus and search database from SessionData as it is now.
        /// </summary>
        private void ApplySessionData()
        {
            visibilityManager.SetEnabledState(SessionData.loggedIn ? ToolbarState.LoggedIn : ToolbarState.LoggedOut);
            menuManager.RefreshFoldersAndLinks();
            searchManager.RefreshDatabase();
        }//kon apply session data

        /// <summary>
        /// EndSession raises DataChanged on whatever thread ended the session, inside the
        /// session lock, so the toolbar is updated later on its own thread.
        /// </summary>
        private void SessionData_DataChanged(object sender, EventArgs e)
        {
            toolbar.Dispatcher.BeginInvoke(new Action(delegate
            {
                ApplySessionData();
                if (!SessionData.loggedIn)
                {
                    ResetRecommendedMenu();
                }
            }));
        }//kon data changed

        #endregion Sending

        #region Toolbar Entries

        /// <summary>
        /// The owner for dialogs: the browser window.
        /// </summary>
        private WindowWrapper GetBrowserWindow()
        {
            return new WindowWrapper(new IntPtr(webBrowserManager.InternetExplorer.HWND));
        }

        /// <summary>
        /// Opens the site's page Host + "/Main?target=" + target in the browser, for the entries
        /// the client itself offers nothing for.
        /// </summary>
        public void OpenSitePage(string target)
        {
            webBrowserManager.NavigateToUrl(userSettingsManager.Settings.Host + "/Main?target=" + target);
        }

        public void ShowLoginDialog()
        {
            LoginDialog dialog = new LoginDialog(this);
            dialog.ShowDialog(GetBrowserWindow());
        }

        public void Register()
        {
            OpenSitePage("registration");
        }

        public void ShowAddCalbeniaDialog()
        {
            AddCalbeniaDialog dialog = new AddCalbeniaDialog(this);
            dialog.ShowDialog(GetBrowserWindow());
        }

        public void ShowSendDialog()
        {
            SendDialog dialog = new SendDialog(this);
            dialog.ShowDialog(GetBrowserWindow());
        }

        /// <summary>
        /// The reply opens the random bookmark's page (see UpdateToolbar).
        /// </summary>
        public void VisitRandomCalbenia()
        {
            AddGetRandomBookmarkRequest();
            SendRequests(null);
        }

        /// <summary>
        /// Reloads everything a login loads.
        /// </summary>
        public void RefreshCalbenias()
        {
            AddGetFoldersAndLinksRequest();
            AddBuddyListGetIncomingBuddyRequestsRequest();
            AddShareFolderListInvitesRequest();
            AddGetTop10BookmarksRequest();
            AddGetRecentlyAddedBookmarksRequest();
            AddBuddyListDisplayRequest();
            SendRequests(null);
        }

        /// <summary>
        /// Opens the search window the way the search hotkey does.
        /// </summary>
        public void ShowSearchWindow()
        {
            hotKeyManager.ShowSearchWindow();
        }

        public void Logout()
        {
            AddLogoutRequest();
            SendRequests(null);
        }

        /// <summary>
        /// The reply fills the recommended menu (see UpdateToolbar).
        /// </summary>
        public void GetRecommendedCalbenias()
        {
            AddGetRecommendedBookmarksRequest();
            SendRequests(null);
        }

        /// <summary>
        /// Asks about each pending buddy request, answers each, then sends the answers.
        /// </summary>
        public void ConfirmPendingBuddyRequests()
        {
            foreach (Buddy buddy in SessionData.incomingBuddyRequests)
            {
                DialogResult result = MessageBox.Show("Accept the buddy request from " + buddy.name + "?",
                                                    "Pending Buddy Request",
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                AddBuddyListAcceptBuddyRequest(buddy.name, (result == DialogResult.Yes ? "true" : "false"));
            }
            SendRequests(null);
        }

        /// <summary>
        /// Asks about each pending folder invite, accepts or rejects each, then sends the answers.
        /// </summary>
        public void ConfirmPendingFolderInvites()
        {
            foreach (Folder folder in SessionData.incomingFolderInvites)
            {
                DialogResult result = MessageBox.Show("Accept the invite to share the folder \"" + folder.name + "\" (Owner: " + folder.ownerName + ")?",
                                                    "Pending Folder Invite",
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (result == DialogResult.Yes)
                {
                    AddShareFolderAcceptRequest(folder.id.ToString());
                }
                else
                {
                    AddShareFolderRejectRequest(folder.id.ToString());
                }
            }
            SendRequests(null);
        }

        /// <summary>
        /// Before the first reply the recommended menu holds only the entry that asks for it.
        /// </summary>
        private void ResetRecommendedMenu()
        {
            toolbar.MenuItemRecommendedCalbenias.Items.Clear();
            toolbar.MenuItemRecommendedCalbenias.Items.Add(CreateRecommendedRequestItem("Show Recommended Calbenias"));
        }

        /// <summary>
        /// One entry per recommended bookmark, each opening its page, and an entry to ask again.
        /// </summary>
        private void BuildRecommendedMenu(List<Top10Bookmark> recommendedBookmarks)
        {
            toolbar.MenuItemRecommendedCalbenias.Items.Clear();

            List<MenuItem> recommendedMenuItems = new List<MenuItem>();
            foreach (Top10Bookmark bookmark in recommendedBookmarks)
            {
                var item = new BookmarkMenuItem(bookmark, false, false, toolbar.MenuItemRecommendedCalbenias, menuManager);
                toolbar.MenuItemRecommendedCalbenias.Items.Add(item);
                recommendedMenuItems.Add(item);
            }
            faviconManager.SetMenuItemFavicons(recommendedMenuItems);

            if (recommendedBookmarks.Count == 0)
            {
                MenuItem emptyItem = new MenuItem();
                emptyItem.Header = "No Recommended Calbenias";
                emptyItem.IsEnabled = false;
                toolbar.MenuItemRecommendedCalbenias.Items.Add(emptyItem);
            }

            toolbar.MenuItemRecommendedCalbenias.Items.Add(new Separator());
            toolbar.MenuItemRecommendedCalbenias.Items.Add(CreateRecommendedRequestItem("Refresh Recommended Calbenias"));
        }

        private MenuItem CreateRecommendedRequestItem(string header)
        {
            MenuItem item = MenuManager.CreateMenuItem(header, delegate { GetRecommendedCalbenias(); });
            item.Style = (System.Windows.Style)toolbar.FindResource("MenuItemToolbarStyle");
            return item;
        }

        #endregion Toolbar Entries

        #region Folder And Bookmark Actions

        public void AddCalbeniaToFolder(Folder folder)
        {
            AddCalbeniaDialog dialog = new AddCalbeniaDialog(folder, this);
            dialog.ShowDialog(GetBrowserWindow());
        }

        public void DeleteBookmark(Bookmark bookmark)
        {
            if (Confirm("Are you sure you want to delete this Calbenia?"))
            {
                AddNodeActionDeleteLinkRequest(bookmark.id.ToString());
                SendRequests();
            }
        }

        public void DeleteFolder(Folder folder)
        {
            if (Confirm("Are you sure you want to delete the folder \"" + folder.name + "\" and everything in it?"))
            {
                AddNodeActionDeleteFolderRequest(folder.id.ToString());
                SendRequests();
            }
        }

        /// <summary>
        /// The tree's folders, root included, are the ones in the flat folder list. Like
        /// FolderList.GetFolderWithId, a miss gives a blank folder.
        /// </summary>
        public Folder GetFolderWithId(ulong id)
        {
            return SessionData.userFolders.GetFolderWithId(id);
        }

        /// <summary>
        /// The chosen buddies are invited to share the folder.
        /// </summary>
        public void InviteBuddies(Folder folder)
        {
            SelectBuddiesDialog dialog = new SelectBuddiesDialog(this);
            if (dialog.ShowDialog(GetBrowserWindow()) == DialogResult.OK
                && dialog.SelectedBuddies != null && dialog.SelectedBuddies.Count > 0)
            {
                AddShareFolderInviteRequest(folder.id.ToString(), dialog.SelectedBuddies);
                SendRequests();
            }
        }

        /// <summary>
        /// A subscriber leaves a shared folder by revoking its own share.
        /// </summary>
        public void UnsubscribeFromFolder(Folder folder)
        {
            if (Confirm("Are you sure you want to unsubscribe from the folder \"" + folder.name + "\"?"))
            {
                AddShareFolderRevokeRequest(folder.id.ToString(), new List<string> { SessionData.username });
                SendRequests();
            }
        }

        /// <summary>
        /// The owner revokes the share of every subscribed user.
        /// </summary>
        public void StopSharingFolder(Folder folder)
        {
            if (Confirm("Are you sure you want to stop sharing the folder \"" + folder.name + "\"?"))
            {
                AddShareFolderRevokeRequest(folder.id.ToString(), new List<string>(folder.subscribedUsers));
                SendRequests();
            }
        }

        /// <summary>
        /// Asks first, as deleting the inbox does; true when the user answers Yes.
        /// </summary>
        private static bool Confirm(string question)
        {
            return MessageBox.Show(question, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Bookmarks are managed on the site.
        /// </summary>
        public void ManageCalbenias()
        {
            OpenSitePage("managecalbenias");
        }

        #endregion Folder And Bookmark Actions

        #region IRequestManager

        // Each request is queued on the controller's RequestManager; nothing is sent until one of
        // the SendRequests methods is called.

        public void AddBuddyListAcceptBuddyRequest(string username, string accepted)
        {
            controller.RequestManager.AddBuddyListAcceptBuddyRequest(username, accepted);
        }

        public void AddBuddyListAddBuddyRequest(string username, string nickname)
        {
            controller.RequestManager.AddBuddyListAddBuddyRequest(username, nickname);
        }

        public void AddBuddyListDisplayRequest()
        {
            controller.RequestManager.AddBuddyListDisplayRequest();
        }

        public void AddBuddyListEditBuddyRequest(string username, string nickname)
        {
            controller.RequestManager.AddBuddyListEditBuddyRequest(username, nickname);
        }

        public void AddBuddyListGetIncomingBuddyRequestsRequest()
        {
            controller.RequestManager.AddBuddyListGetIncomingBuddyRequestsRequest();
        }

        public void AddBuddyListGetSentBuddyRequestsRequest()
        {
            controller.RequestManager.AddBuddyListGetSentBuddyRequestsRequest();
        }

        public void AddBuddyListRemoveBuddyRequest(string username)
        {
            controller.RequestManager.AddBuddyListRemoveBuddyRequest(username);
        }

        public void AddGetFoldersAndLinksRequest()
        {
            controller.RequestManager.AddGetFoldersAndLinksRequest();
        }

        public void AddGetRandomBookmarkRequest()
        {
            controller.RequestManager.AddGetRandomBookmarkRequest();
        }

        public void AddGetRecentlyAddedBookmarksRequest()
        {
            controller.RequestManager.AddGetRecentlyAddedBookmarksRequest();
        }

        public void AddGetRecommendedBookmarksRequest()
        {
            controller.RequestManager.AddGetRecommendedBookmarksRequest();
        }

        public void AddGetTop10BookmarksRequest()
        {
            controller.RequestManager.AddGetTop10BookmarksRequest();
        }

        public void AddLoginRequest(string clientName, string clientPass, string keepCookie, string encrypted)
        {
            controller.RequestManager.AddLoginRequest(clientName, clientPass, keepCookie, encrypted);
        }

        public void AddLogoutRequest()
        {
            controller.RequestManager.AddLogoutRequest();
        }

        public void AddNodeActionAddFolderRequest(string parentFolderID, string folderName, string toolbarPosition)
        {
            controller.RequestManager.AddNodeActionAddFolderRequest(parentFolderID, folderName, toolbarPosition);
        }

        public void AddNodeActionAddLinkRequest(string parentFolderID, string linkName, string linkURL, string linkPermission, string linkDescription, string labelNames, string toolbarPosition)
        {
            controller.RequestManager.AddNodeActionAddLinkRequest(parentFolderID, linkName, linkURL, linkPermission, linkDescription, labelNames, toolbarPosition);
        }

        public void AddNodeActionDeleteFolderRequest(string folderID)
        {
            controller.RequestManager.AddNodeActionDeleteFolderRequest(folderID);
        }

        public void AddNodeActionDeleteLinkRequest(string linkID)
        {
            controller.RequestManager.AddNodeActionDeleteLinkRequest(linkID);
        }

        public void AddNodeActionEditFolderRequest(string folderID, string folderName, string toolbarPosition)
        {
            controller.RequestManager.AddNodeActionEditFolderRequest(folderID, folderName, toolbarPosition);
        }

        public void AddNodeActionEditLinkRequest(string linkID, string linkName, string linkURL, string linkPermission, string linkDescription, string labelNames, string toolbarPosition)
        {
            controller.RequestManager.AddNodeActionEditLinkRequest(linkID, linkName, linkURL, linkPermission, linkDescription, labelNames, toolbarPosition);
        }

        public void AddNodeActionMoveFolderRequest(string folderID, string destFolderID)
        {
            controller.RequestManager.AddNodeActionMoveFolderRequest(folderID, destFolderID);
        }

        public void AddNodeActionMoveLinkRequest(string linkID, string destFolderID)
        {
            controller.RequestManager.AddNodeActionMoveLinkRequest(linkID, destFolderID);
        }

        public void AddSendCalbeniaRequest(string buddies, string linkName, string linkURL, string linkDescription)
        {
            controller.RequestManager.AddSendCalbeniaRequest(buddies, linkName, linkURL, linkDescription);
        }

        public void AddShareFolderAcceptRequest(string folderId)
        {
            controller.RequestManager.AddShareFolderAcceptRequest(folderId);
        }

        public void AddShareFolderInviteRequest(string folderId, List<string> buddies)
        {
            controller.RequestManager.AddShareFolderInviteRequest(folderId, buddies);
        }

        public void AddShareFolderListInvitesRequest()
        {
            controller.RequestManager.AddShareFolderListInvitesRequest();
        }

        public void AddShareFolderRejectRequest(string folderId)
        {
            controller.RequestManager.AddShareFolderRejectRequest(folderId);
        }

        public void AddShareFolderRevokeRequest(string folderId, List<string> buddies)
        {
            controller.RequestManager.AddShareFolderRevokeRequest(folderId, buddies);
        }

        #endregion IRequestManager
    }
}
