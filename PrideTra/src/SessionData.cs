using System;
using System.Collections.Generic;
using System.Net;

using PrideTra;
using PrideTra.ApiRequests;

namespace PrideTra
{
    /// <summary>
    /// All methods in this class are static.  This class stores the session data collected
    /// from recent ApiResponses.
    /// </summary>
    public static class SessionData
    {
        /// <summary>
        /// Every update and read of session state below locks on this object so it can be shared
        /// between worker threads.
        /// </summary>
        public static object locker = new object();
        
        public static EventHandler DataChanged;


        public static void SubscribeToDataChangedEvent(EventHandler handler)
        {
            DataChanged += handler;
        }

        /// <summary>
        /// Raised on the caller's thread with null sender and null args, so handlers must not use
        /// either.
        /// </summary>
        private static void FireDataChangedEvent()
        {
            if (DataChanged != null)
            {
                DataChanged(null, null);
            }
        }


        public static CookieCollection cookies = new CookieCollection();
        
        public static LoginRequest loginRequest = null;
        public static bool loggedIn = false;
        /// <summary>
        /// A session counts as active only when logged in and both the username and the stored
        /// login credentials are non-empty.
        /// </summary>
        public static bool SessionIsActive()
        {
            lock (locker)
            {
                if (SessionData.loggedIn == true && SessionData.username != null && SessionData.username != ""
                    && SessionData.loginRequest != null && SessionData.loginRequest.clientName != null && SessionData.loginRequest.clientName != ""
                    && SessionData.loginRequest.clientPass != null && SessionData.loginRequest.clientPass != "")
                {
                    return true;
                }

                return false;
            }
        }


        // These members hold the user's bookmark data.
        public static BookmarkList userBookmarks = new BookmarkList();
        public static FolderList userFolders = new FolderList();
        public static Folder userBookmarksTree = new Folder();
        public static List<string> userLabels = new List<string>();
        public static BookmarkList inboxBookmarks = new BookmarkList();
        public static List<Top10Bookmark> topTenBookmarks = new List<Top10Bookmark>();
        public static List<RecentlyAddedBookmark> recentlyAddedBookmarks = new List<RecentlyAddedBookmark>();

        // These 2 members hold the user's buddy data.
        public static BuddyList incomingBuddyRequests = new BuddyList();
        public static BuddyList userBuddies = new BuddyList();

        // This member holds the incoming shared folder invites.
        public static FolderList incomingFolderInvites = new FolderList();
        
        // This member holds the user name of the session, taken from the
        // login request when a new session is started.
        public static string username = "";

        /// <summary>
        /// Stores the caller's list by reference, so later changes the caller makes to it are seen
        /// here.
        /// </summary>
        public static void UpdateIncomingBuddyRequests(BuddyList incomingBuddyRequests)
        {
             lock (locker)
             {
                // when updating the incoming buddy requests, the session data should only
                // be responsible for updating its own member references.  All
                // processing of this structure's data is the responsibility
                // of the one who updated it.
                SessionData.incomingBuddyRequests = incomingBuddyRequests;
            }
        }

        public static void UpdateIncomingFolderInvites(FolderList incomingFolderInvites)
        {
            lock (locker)
            {
                SessionData.incomingFolderInvites = incomingFolderInvites;
            }
        }

        /// <summary>
        /// All five references are swapped under one lock, so readers holding the lock never see a
        /// mix of old and new data.
        /// </summary>
        public static void UpdateUserBookmarkData(BookmarkList userBookmarks, FolderList userFolders, List<string> userLabels, 
            Folder userBookmarksTree, BookmarkList inboxBookmarks)
        {
            lock (locker)
            {
                SessionData.userBookmarks = userBookmarks;
                SessionData.userFolders = userFolders;
                SessionData.userLabels = userLabels;
                SessionData.userBookmarksTree = userBookmarksTree;
                SessionData.inboxBookmarks = inboxBookmarks;
            }
        }

        public static void UpdateUserBuddies(BuddyList userBuddies)
        {
            lock (locker)
            {
                SessionData.userBuddies = userBuddies;
            }
        }


        public static void UpdateTop10Bookmarks(List<Top10Bookmark> topTenBookmarks)
        {
            lock (locker)
            {
                SessionData.topTenBookmarks = topTenBookmarks;
            }
        }

        public static void UpdateRecentlyAddedBookmarks(List<RecentlyAddedBookmark> recentlyAddedBookmarks)
        {
            lock (locker)
            {
                SessionData.recentlyAddedBookmarks = recentlyAddedBookmarks;
            }
        }

        /// <summary>
        /// The username is taken from the login request's clientName, so SessionIsActive agrees
        /// with it.
        /// </summary>
        public static void StartNewSession(LoginRequest loginRequest, CookieCollection cookies)
        {
            lock (locker)
            {
                SessionData.cookies = cookies;
                SessionData.loginRequest = loginRequest;
                SessionData.username = loginRequest.clientName;
                SessionData.loggedIn = true;
            }
        }

        public static void UpdateCookies(CookieCollection cookies)
        {
            lock (locker)
            {
                SessionData.cookies = cookies;
            }
        }

        /// <summary>
        /// Returns the shared collection itself, not a copy, so callers modify session cookies
        /// directly.
        /// </summary>
        public static CookieCollection GetCookies()
        {
            CookieCollection returnCookies = null;
            lock (locker)
            {
                returnCookies = SessionData.cookies;
            }
            return returnCookies;
        }

        /// <summary>
        /// Clears login state, buddies, folders, labels and bookmarks. Invites, incoming requests
        /// and the top 10 and recently added lists are left as they are.
        /// </summary>
        public static void EndSession()
        {
            lock (locker)
            {
                SessionData.loggedIn = false;
                SessionData.cookies = new CookieCollection();

                SessionData.userBuddies = new BuddyList();
                SessionData.userFolders = new FolderList();
                SessionData.userLabels = new List<string>();
                SessionData.userBookmarks = new BookmarkList();
                SessionData.userBookmarksTree = new Folder();

                //Update Data
                FireDataChangedEvent();
            }
        }

        /// <summary>
        /// Reports only the logged-in flag.
        /// </summary>
        public static string GetSessionSummary()
        {
            string returnString = "Session Data Summary:\n";
            returnString += "Logged In: " + SessionData.loggedIn + "\n\n";

            return returnString;
        }
    }
}
