/*
 * Runs each library job end to end. Every test creates a LiveServer, which starts a fresh server
 * on a loopback port, points the client at it and clears the static SessionData. The test then
 * queues requests on the RequestManager, sends them, and checks SessionData or the parsed
 * responses. SentTags lists the API tags of the responses from the last send, so it also shows the
 * follow-up requests the client queued by itself. Several tests log in again as another user to
 * see a change from that account's side, since a login ends the session and reloads it. The tests
 * share static state, so they run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PrideTra;
using PrideTra.ApiResponses;
using Xunit;

namespace CalbeniaTests
{
    /// <summary>
    /// Each job of the library, through Controller and RequestManager against the server stand-in.
    /// </summary>
    public class LibraryJobsTests
    {
        [Fact]
        public void LogInLoadsTheSessionInTheSixRequestsThatFollowIt()
        {
            using (LiveServer server = new LiveServer())
            {
                // LogIn queues only the login request. The six loads that follow are added by the
                // client, so seven tags come back, in this order.
                server.LogIn("alice");

                Assert.Equal(new[] { "Login", "GetFoldersAndLinks", "BuddyListGetIncomingBuddyRequests", "ShareFolderListInvites",
                    "GetTop10Bookmarks", "GetRecentlyAddedBookmarks", "BuddyListDisplay" }, server.SentTags);
                Assert.True(SessionData.SessionIsActive());
                Assert.Equal("alice", SessionData.username);
                // The tree's top node has type root. Other tests use its id as RootId to add
                // folders and links at the top level.
                Assert.Equal("root", SessionData.userBookmarksTree.type);
            }
        }

        [Fact]
        public void LogOutEndsTheSessionAndTellsTheSubscribers()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("alice");
                server.AddLink("Mine", "http://mine.example/", Globals.PermissionPrivate);
                int changes = 0;
                // The handler only counts calls, so the assertion below can require exactly one
                // change notice for the logout.
                EventHandler handler = delegate { changes++; };
                SessionData.SubscribeToDataChangedEvent(handler);
                try
                {
                    server.Requests.AddLogoutRequest();
                    Assert.True(server.Send());
                }
                finally
                {
                    // The handler is removed in finally so that a failed send does not leave it on
                    // the static event for later tests.
                    SessionData.DataChanged -= handler;
                }

                Assert.Equal(1, changes);
                Assert.False(SessionData.loggedIn);
                // The link added before logout is gone from the user's bookmarks once the session
                // ends.
                Assert.Empty(SessionData.userBookmarks);
            }
        }

        [Fact]
        public void EachSentRequestIsWrittenToTheLogFile()
        {
            using (LiveServer server = new LiveServer())
            {
                string log = CalbeniaIO.GetCalbeniaDirectory() + "/log.txt";
                // Only lines written after this count are searched, so entries left in the log by
                // earlier tests cannot satisfy the assertion.
                int linesBefore = File.Exists(log) ? File.ReadAllLines(log).Length : 0;
                // The password differs from the one LogIn uses, so this login is refused. The
                // result of Send is not checked, because only the log line matters here.
                server.Requests.AddLoginRequest("alice", "wrong", "no", "no");
                server.Send();

                Assert.Contains(File.ReadAllLines(log).Skip(linesBefore), line => line.EndsWith(" - Sending request - Login"));

                // Read back with the stream kept, the file stays open for its reader.
                string text;
                // Passing true returns the still-open stream along with the text, and using
                // disposes that stream when the block ends.
                using (FileStream kept = CalbeniaIO.ReadFromFile("log.txt", true, out text))
                {
                    Assert.True(kept.CanRead);
                    Assert.Contains(" - Sending request - Login", text);
                }
            }
        }

        [Fact]
        public void TopTenListsPublicLinksWithTheirRankAndNumberOfUsers()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("alice");
                // One public link from one user gives a single top-ten entry with rank 1 and one
                // user.
                server.AddLink("Shared", "http://shared.example/", Globals.PermissionPublic);
                server.Requests.AddGetTop10BookmarksRequest();
                Assert.True(server.Send(), server.Error);

                // Single also shows that the fresh server holds no other public link.
                Top10Bookmark top = SessionData.topTenBookmarks.Single();
                Assert.Equal(new object[] { "http://shared.example/", 1, 1 }, new object[] { top.url, top.rank, top.numberOfUsers });
            }
        }

        [Fact]
        public void RecentlyAddedListsPublicLinksWithTheirUserAndDate()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("alice");
                server.AddLink("First", "http://first.example/", Globals.PermissionPublic);
                server.Requests.AddGetRecentlyAddedBookmarksRequest();
                Assert.True(server.Send(), server.Error);

                RecentlyAddedBookmark recent = SessionData.recentlyAddedBookmarks.Single();
                Assert.Equal(new[] { "First", "alice" }, new[] { recent.title, recent.name });
                // Only the yyyy-MM-dd prefix is compared with the local clock, so any time part
                // after it is ignored.
                Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), recent.date);
            }
        }

        [Fact]
        public void RecommendedListsOtherUsersPublicLinks()
        {
            using (LiveServer server = new LiveServer())
            {
                // bob adds the link and alice then asks, so the result must be another user's
                // public link.
                server.LogIn("bob");
                server.AddLink("B", "http://b.example/", Globals.PermissionPublic);
                server.LogIn("alice");
                server.Requests.AddGetRecommendedBookmarksRequest();
                Assert.True(server.Send(), server.Error);

                Assert.Equal("http://b.example/", server.Response<GetRecommendedBookmarksResponse>().recommendedBookmarks.Single().url);
            }
        }

        [Fact]
        public void RandomGivesOnePublicLink()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("bob");
                server.AddLink("Only", "http://only.example/", Globals.PermissionPublic);
                // With only bob's one public link on the server, the random pick can only be that
                // link.
                server.LogIn("alice");
                server.Requests.AddGetRandomBookmarkRequest();
                Assert.True(server.Send(), server.Error);

                Assert.Equal("http://only.example/", server.Response<GetRandomBookmarkResponse>().randomBookmark.url);
            }
        }

        [Fact]
        public void BuddiesAreRequestedAnsweredRenamedAndRemoved()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("alice");
                // Adding a buddy and asking for sent requests go out in one send, and the client
                // adds no follow-up requests to them.
                server.Requests.AddBuddyListAddBuddyRequest("bob", "Bobby");
                server.Requests.AddBuddyListGetSentBuddyRequestsRequest();
                Assert.True(server.Send(), server.Error);
                Assert.Equal(new[] { "BuddyListAddBuddy", "BuddyListGetSentBuddyRequests" }, server.SentTags);

                // Logging in as bob loads his incoming buddy requests, where alice's request
                // appears.
                server.LogIn("bob");
                Assert.Equal("alice", SessionData.incomingBuddyRequests.Single().name);
                server.Requests.AddBuddyListAcceptBuddyRequest("alice", "true");
                Assert.True(server.Send(), server.Error);
                // Accepting makes the client also refresh the buddy list and the incoming
                // requests, which empties the request list and adds alice as a buddy.
                Assert.Equal(new[] { "BuddyListAcceptBuddy", "BuddyListDisplay", "BuddyListGetIncomingBuddyRequests" }, server.SentTags);
                Assert.Empty(SessionData.incomingBuddyRequests);
                Assert.Equal("alice", SessionData.userBuddies.Single().name);

                // Editing changes the nickname bob gives alice, and the buddy is still found by
                // the name alice.
                server.Requests.AddBuddyListEditBuddyRequest("alice", "Al");
                Assert.True(server.Send(), server.Error);
                Assert.Equal("Al", SessionData.userBuddies.Single().nickname);

                server.LogIn("alice");
                // alice sees bob as a buddy too, so accepting links both accounts.
                Assert.Equal("bob", SessionData.userBuddies.Single().name);
                server.Requests.AddBuddyListRemoveBuddyRequest("bob");
                Assert.True(server.Send(), server.Error);
                Assert.Empty(SessionData.userBuddies);
            }
        }

        [Fact]
        public void LinksAreAddedEditedMovedAndDeleted()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("alice");
                // This folder request is queued but not sent here. AddLink's send carries it out
                // ahead of the link.
                server.Requests.AddNodeActionAddFolderRequest(server.RootId.ToString(), "Later", "0");
                server.AddLink("Old", "http://old.example/", Globals.PermissionPublic);
                // The id is kept so the later checks can show that edit and move keep the same
                // link.
                ulong linkId = LiveServer.LinkTitled("Old").id;

                // The labels arrive as one comma list and come back as two labels, both on the
                // link and in the user's label set. They are compared after OrderBy because their
                // order is not fixed.
                server.Requests.AddNodeActionEditLinkRequest(linkId.ToString(), "New", "http://new.example/", Globals.PermissionPrivate, "notes", "news,daily", "1");
                Assert.True(server.Send(), server.Error);
                Bookmark link = LiveServer.LinkTitled("New");
                Assert.Equal(new object[] { linkId, "http://new.example/", "private", "notes" }, new object[] { link.id, link.url, link.permission, link.description });
                Assert.Equal(new[] { "daily", "news" }, link.labelList.OrderBy(l => l));
                Assert.Equal(new[] { "daily", "news" }, SessionData.userLabels.OrderBy(l => l));

                // The link moves into the folder queued at the start, and its parent id then
                // points at that folder.
                server.Requests.AddNodeActionMoveLinkRequest(linkId.ToString(), LiveServer.FolderNamed("Later").id.ToString());
                Assert.True(server.Send(), server.Error);
                Assert.Equal(LiveServer.FolderNamed("Later").id, LiveServer.LinkTitled("New").linkFolderParentId);

                server.Requests.AddNodeActionDeleteLinkRequest(linkId.ToString());
                Assert.True(server.Send(), server.Error);
                // After the delete, LinkTitled finds no match and returns null.
                Assert.Null(LiveServer.LinkTitled("New"));
            }
        }

        [Fact]
        public void FoldersAreAddedEditedMovedAndDeletedWithWhatTheyHold()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("alice");
                server.Requests.AddNodeActionAddFolderRequest(server.RootId.ToString(), "Outer", "0");
                // Both folders start at the root, and Inner is moved under Outer later.
                server.Requests.AddNodeActionAddFolderRequest(server.RootId.ToString(), "Inner", "0");
                Assert.True(server.Send(), server.Error);
                Folder inner = LiveServer.FolderNamed("Inner");
                Folder outer = LiveServer.FolderNamed("Outer");
                Folder inbox = SessionData.userFolders.Single(f => f.type == "inbox");
                // The inbox is one of the user's folders but is not a child of the root in the
                // tree.
                Assert.DoesNotContain(SessionData.userBookmarksTree.childFolders, f => f.id == inbox.id);

                server.Requests.AddNodeActionEditFolderRequest(inner.id.ToString(), "Renamed", "1");
                server.Requests.AddNodeActionMoveFolderRequest(inner.id.ToString(), outer.id.ToString());
                // The link is added to Inner by its id, so it goes into the folder whether or not
                // the move above has run.
                server.Requests.AddNodeActionAddLinkRequest(inner.id.ToString(), "Deep", "http://deep.example/", Globals.PermissionPublic, "", "", "0");
                Assert.True(server.Send(), server.Error);
                // Several changes in one run are followed by one refresh.
                Assert.Equal(new[] { "NodeActionEditFolder", "NodeActionMoveFolder", "NodeActionAddLink", "GetFoldersAndLinks" }, server.SentTags);
                Folder renamed = LiveServer.FolderNamed("Outer").childFolders.Single();
                // toolbarPosition is sent as the text 1 and read back as the number 1.
                Assert.Equal(new object[] { inner.id, "Renamed", 1 }, new object[] { renamed.id, renamed.name, renamed.toolbarPosition });
                Assert.Equal("Deep", renamed.childBookmarks.Single().title);

                // Deleting Outer also removes the folder inside it and that folder's link.
                server.Requests.AddNodeActionDeleteFolderRequest(outer.id.ToString());
                Assert.True(server.Send(), server.Error);
                Assert.Null(LiveServer.FolderNamed("Outer"));
                Assert.Null(LiveServer.FolderNamed("Renamed"));
                Assert.Null(LiveServer.LinkTitled("Deep"));
            }
        }

        [Fact]
        public void SharedFoldersAreInvitedAcceptedRejectedAndRevoked()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("alice");
                server.Requests.AddNodeActionAddFolderRequest(server.RootId.ToString(), "Trips", "0");
                Assert.True(server.Send(), server.Error);
                // Trips is sent first, so its id can be read here before the requests that depend
                // on it are built.
                string tripsId = LiveServer.FolderNamed("Trips").id.ToString();
                server.Requests.AddNodeActionAddFolderRequest(tripsId, "Day one", "0");
                server.Requests.AddNodeActionAddLinkRequest(tripsId, "Beach", "http://beach.example/", Globals.PermissionPrivate, "", "", "0");
                // One invite names two users, and each of them gets it among their incoming folder
                // invites.
                server.Requests.AddShareFolderInviteRequest(tripsId, new List<string> { "bob", "carol" });
                Assert.True(server.Send(), server.Error);

                server.LogIn("carol");
                Assert.Equal("Trips", SessionData.incomingFolderInvites.Single().name);
                // carol rejects, so she is left with no invite and no Trips folder.
                server.Requests.AddShareFolderRejectRequest(tripsId);
                Assert.True(server.Send(), server.Error);
                Assert.Empty(SessionData.incomingFolderInvites);
                Assert.Null(LiveServer.FolderNamed("Trips"));

                server.LogIn("bob");
                // bob accepts, and the shared folder appears under his root with alice as owner
                // and with her private link inside.
                server.Requests.AddShareFolderAcceptRequest(tripsId);
                Assert.True(server.Send(), server.Error);
                Assert.Empty(SessionData.incomingFolderInvites);
                Folder shared = SessionData.userBookmarksTree.childFolders.Single(f => f.name == "Trips");
                Assert.Equal("alice", shared.ownerName);
                Assert.Equal("Beach", shared.childBookmarks.Single().title);

                // Leaving from a folder inside the share ends the subscription to the share.
                server.Requests.AddShareFolderRevokeRequest(shared.childFolders.Single().id.ToString(), new List<string> { "bob" });
                Assert.True(server.Send(), server.Error);
                Assert.Null(LiveServer.FolderNamed("Trips"));

                server.LogIn("alice");
                // bob has left the share, so no user is subscribed to it any more.
                Assert.Empty(LiveServer.FolderNamed("Trips").subscribedUsers);
                // An invite revoked in the same send leaves bob with no pending invite.
                server.Requests.AddShareFolderInviteRequest(tripsId, new List<string> { "bob" });
                server.Requests.AddShareFolderRevokeRequest(tripsId, new List<string> { "bob" });
                Assert.True(server.Send(), server.Error);

                server.LogIn("bob");
                Assert.Empty(SessionData.incomingFolderInvites);
            }
        }

        [Fact]
        public void SentLinksLandInEachRecipientsInbox()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("alice");
                // Recipients are given as one comma-separated string, and the sender's own inbox
                // stays empty.
                server.Requests.AddSendCalbeniaRequest("bob,carol", "Look", "http://look.example/", "see this");
                Assert.True(server.Send(), server.Error);
                Assert.Empty(SessionData.inboxBookmarks);

                foreach (string recipient in new[] { "bob", "carol" })
                {
                    // Each recipient logs in in turn and finds exactly one link, with its title,
                    // address and note, in the inbox.
                    server.LogIn(recipient);
                    Bookmark sent = SessionData.inboxBookmarks.Single();
                    Assert.Equal(new[] { "Look", "http://look.example/", "see this" }, new[] { sent.title, sent.url, sent.description });
                }
            }
        }
    }
}
