using System;
using CalbeniaController;
using PrideTra;

namespace LibraryExample
{
    /// <summary>
    /// Logs in to a Calbenia server, prints what the session loaded and logs out.
    /// Usage: LibraryExample.exe HOST USERNAME PASSWORD, e.g. http://127.0.0.1:8080 alice alicepass
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Set only by the first handler given to the login run; it stays null if that handler is
        /// never called.
        /// </summary>
        private static string error;

        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.WriteLine("Usage: LibraryExample.exe HOST USERNAME PASSWORD");
                // Exit codes: 2 for wrong arguments, 1 when the login run reports an error, 0
                // otherwise.
                return 2;
            }
            Globals.Host = args[0];
            Controller controller = new Controller();

            // The login queues the six loads that fill the session, and the same run sends them.
            controller.RequestManager.AddLoginRequest(args[1], args[2], Globals.KeepCookie, Globals.Encrypted);
            // Whatever message reaches the first handler is kept as the error text, so any call to
            // it counts as a failed login. A message that is not a string throws here.
            controller.SendRequestsNonThreaded(delegate(object message, EventArgs e) { error = (string)message; }, null);
            if (error != null)
            {
                Console.WriteLine("Error: " + error);
                return 1;
            }

            Console.WriteLine("Logged in as " + SessionData.username);
            Console.WriteLine("Folders and links:");
            PrintFolder(SessionData.userBookmarksTree, "  ");
            Console.WriteLine("Inbox: " + SessionData.inboxBookmarks.Count + " links");
            foreach (Bookmark bookmark in SessionData.inboxBookmarks)
            {
                Console.WriteLine("  " + bookmark.title + " <" + bookmark.url + ">");
            }
            Console.WriteLine("Buddies:");
            foreach (Buddy buddy in SessionData.userBuddies)
            {
                Console.WriteLine("  " + buddy.name + " (" + buddy.nickname + ")");
            }
            Console.WriteLine("Incoming buddy requests:");
            foreach (Buddy buddy in SessionData.incomingBuddyRequests)
            {
                Console.WriteLine("  " + buddy.name);
            }
            Console.WriteLine("Folder invites:");
            foreach (Folder folder in SessionData.incomingFolderInvites)
            {
                Console.WriteLine("  " + folder.name + " from " + folder.ownerName);
            }
            Console.WriteLine("Top 10:");
            foreach (Top10Bookmark bookmark in SessionData.topTenBookmarks)
            {
                Console.WriteLine("  " + bookmark.rank + ". " + bookmark.url + " (" + bookmark.numberOfUsers + " users)");
            }
            Console.WriteLine("Recently added:");
            foreach (RecentlyAddedBookmark bookmark in SessionData.recentlyAddedBookmarks)
            {
                Console.WriteLine("  " + bookmark.title + " <" + bookmark.url + "> by " + bookmark.name + ", " + bookmark.date);
            }

            // The logout run passes no handlers, so its errors go unreported. The next line reads
            // SessionData.loggedIn instead.
            controller.RequestManager.AddLogoutRequest();
            controller.SendRequestsNonThreaded(null, null);
            Console.WriteLine(SessionData.loggedIn ? "Still logged in" : "Logged out");
            return 0;
        }

        /// <summary>
        /// Prints the folder line, then its links, then each subfolder, indenting two more spaces
        /// per level. The recursion is as deep as the folders are nested.
        /// </summary>
        private static void PrintFolder(Folder folder, string indent)
        {
            // The owner is printed only when it is not blank and is not the logged-in user.
            Console.WriteLine(indent + "[" + folder.name + "]" + (folder.ownerName != "" && folder.ownerName != SessionData.username ? " shared by " + folder.ownerName : ""));
            foreach (Bookmark bookmark in folder.childBookmarks)
            {
                Console.WriteLine(indent + "  " + bookmark.title + " <" + bookmark.url + ">");
            }
            foreach (Folder child in folder.childFolders)
            {
                PrintFolder(child, indent + "  ");
            }
        }
    }
}
