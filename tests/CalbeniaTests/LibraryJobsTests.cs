using System;
using System.Collections.Generic;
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
                server.LogIn("alice");

                Assert.Equal(new[] { "Login", "GetFoldersAndLinks", "BuddyListGetIncomingBuddyRequests", "ShareFolderListInvites",
                    "GetTop10Bookmarks", "GetRecentlyAddedBookmarks", "BuddyListDisplay" }, server.SentTags);
                Assert.True(SessionData.SessionIsActive());
                Assert.Equal("alice", SessionData.username);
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
                EventHandler handler = delegate { changes++; };
                SessionData.SubscribeToDataChangedEvent(handler);
                try
                {
                    server.Requests.AddLogoutRequest();
                    Assert.True(server.Send());
                }
                finally
                {
                    SessionData.DataChanged -= handler;
                }

                Assert.Equal(1, changes);
                Assert.False(SessionData.loggedIn);
                Assert.Empty(SessionData.userBookmarks);
                server.Requests.AddGetTop10BookmarksRequest();
                Assert.False(server.Requests.HasPermissionToSendRequests());
            }
        }

        [Fact]
        public void FoldersAndLinksArriveAsATreeWithLabelsAndASeparateInbox()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("alice");
                server.Requests.AddNodeActionAddFolderRequest(server.RootId.ToString(), "Work", "1");
                Assert.True(server.Send(), server.Error);
                ulong workId = server.Response<PrideTra.ApiResponses.NodeActionResponses.NodeActionAddFolderResponse>().folderId;
                server.Requests.AddNodeActionAddLinkRequest(workId.ToString(), "News", "http://news.example/", Globals.PermissionPublic, "daily", "news,daily", "1");
                Assert.True(server.Send(), server.Error);

                Folder work = SessionData.userBookmarksTree.childFolders.Single(f => f.name == "Work");
                Assert.Equal(workId, work.id);
                Bookmark news = work.childBookmarks.Single();
                Assert.Equal("http://news.example/", news.url);
                Assert.Equal(new[] { "daily", "news" }, news.labelList.OrderBy(l => l));
                Assert.Equal(new[] { "daily", "news" }, SessionData.userLabels.OrderBy(l => l));
                Folder inbox = SessionData.userFolders.Single(f => f.type == "inbox");
                Assert.DoesNotContain(SessionData.userBookmarksTree.childFolders, f => f.id == inbox.id);
            }
        }

        [Fact]
        public void TopTenRanksPublicLinksByHowManyUsersHoldThem()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("alice");
                server.AddLink("Shared", "http://shared.example/", Globals.PermissionPublic);
                server.AddLink("Secret", "http://secret.example/", Globals.PermissionPrivate);
                server.LogIn("bob");
                server.AddLink("Shared too", "http://shared.example/", Globals.PermissionPublic);
                server.AddLink("Bob's", "http://bob.example/", Globals.PermissionPublic);
                server.LogIn("carol");

                List<Top10Bookmark> top = SessionData.topTenBookmarks;
                Assert.Equal(new[] { "http://shared.example/", "http://bob.example/" }, top.Select(b => b.url));
                Assert.Equal(1, top[0].rank);
                Assert.Equal(2, top[0].numberOfUsers);
                Assert.Equal(2, top[1].rank);
            }
        }

        [Fact]
        public void RecentlyAddedListsTheNewestPublicLinksFirstWithTheirUser()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("alice");
                server.AddLink("First", "http://first.example/", Globals.PermissionPublic);
                server.AddLink("Hidden", "http://hidden.example/", Globals.PermissionPrivate);
                server.LogIn("bob");
                server.AddLink("Second", "http://second.example/", Globals.PermissionPublic);
                server.Requests.AddGetRecentlyAddedBookmarksRequest();
                Assert.True(server.Send(), server.Error);

                List<RecentlyAddedBookmark> recent = SessionData.recentlyAddedBookmarks;
                Assert.Equal(new[] { "Second", "First" }, recent.Select(b => b.title));
                Assert.Equal(new[] { "bob", "alice" }, recent.Select(b => b.name));
            }
        }

        [Fact]
        public void RecommendedListsOtherUsersPublicLinksThatThisUserLacks()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("bob");
                server.AddLink("A", "http://a.example/", Globals.PermissionPublic);
                server.AddLink("B", "http://b.example/", Globals.PermissionPublic);
                server.LogIn("carol");
                server.AddLink("B", "http://b.example/", Globals.PermissionPublic);
                server.AddLink("C", "http://c.example/", Globals.PermissionPublic);
                server.AddLink("D", "http://d.example/", Globals.PermissionPrivate);
                server.LogIn("alice");
                server.AddLink("A", "http://a.example/", Globals.PermissionPrivate);

                server.Requests.AddGetRecommendedBookmarksRequest();
                Assert.True(server.Send(), server.Error);

                List<Top10Bookmark> recommended = server.Response<GetRecommendedBookmarksResponse>().recommendedBookmarks;
                Assert.Equal(new[] { "http://b.example/", "http://c.example/" }, recommended.Select(b => b.url));
                Assert.Equal(2, recommended[0].numberOfUsers);
            }
        }

        [Fact]
        public void RandomGivesOnePublicLink()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("bob");
                server.AddLink("Only", "http://only.example/", Globals.PermissionPublic);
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
                server.Requests.AddBuddyListAddBuddyRequest("bob", "Bobby");
                server.Requests.AddBuddyListGetSentBuddyRequestsRequest();
                Assert.True(server.Send(), server.Error);

                server.LogIn("bob");
                Assert.Equal("alice", SessionData.incomingBuddyRequests.Single().name);
                server.Requests.AddBuddyListAcceptBuddyRequest("alice", "true");
                Assert.True(server.Send(), server.Error);
                Assert.Equal(new[] { "BuddyListAcceptBuddy", "BuddyListDisplay", "BuddyListGetIncomingBuddyRequests" }, server.SentTags);
                Assert.Empty(SessionData.incomingBuddyRequests);
                Assert.Equal("alice", SessionData.userBuddies.Single().name);

                server.Requests.AddBuddyListEditBuddyRequest("alice", "Al");
                Assert.True(server.Send(), server.Error);
                Assert.Equal("Al", SessionData.userBuddies.Single().nickname);

                server.LogIn("alice");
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
                server.Requests.AddNodeActionAddFolderRequest(server.RootId.ToString(), "Later", "0");
                server.AddLink("Old", "http://old.example/", Globals.PermissionPublic);
                ulong linkId = LiveServer.LinkTitled("Old").id;

                server.Requests.AddNodeActionEditLinkRequest(linkId.ToString(), "New", "http://new.example/", Globals.PermissionPrivate, "notes", "x", "1");
                Assert.True(server.Send(), server.Error);
                Bookmark link = LiveServer.LinkTitled("New");
                Assert.Equal(new object[] { linkId, "http://new.example/", "private", "notes" }, new object[] { link.id, link.url, link.permission, link.description });

                server.Requests.AddNodeActionMoveLinkRequest(linkId.ToString(), LiveServer.FolderNamed("Later").id.ToString());
                Assert.True(server.Send(), server.Error);
                Assert.Equal(LiveServer.FolderNamed("Later").id, LiveServer.LinkTitled("New").linkFolderParentId);

                server.Requests.AddNodeActionDeleteLinkRequest(linkId.ToString());
                Assert.True(server.Send(), server.Error);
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
                server.Requests.AddNodeActionAddFolderRequest(server.RootId.ToString(), "Inner", "0");
                Assert.True(server.Send(), server.Error);
                Folder inner = LiveServer.FolderNamed("Inner");
                Folder outer = LiveServer.FolderNamed("Outer");

                server.Requests.AddNodeActionEditFolderRequest(inner.id.ToString(), "Renamed", "1");
                server.Requests.AddNodeActionMoveFolderRequest(inner.id.ToString(), outer.id.ToString());
                server.Requests.AddNodeActionAddLinkRequest(inner.id.ToString(), "Deep", "http://deep.example/", Globals.PermissionPublic, "", "", "0");
                Assert.True(server.Send(), server.Error);
                Folder renamed = LiveServer.FolderNamed("Outer").childFolders.Single();
                Assert.Equal(new object[] { inner.id, "Renamed", 1 }, new object[] { renamed.id, renamed.name, renamed.toolbarPosition });
                Assert.Equal("Deep", renamed.childBookmarks.Single().title);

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
                string tripsId = LiveServer.FolderNamed("Trips").id.ToString();
                server.Requests.AddNodeActionAddFolderRequest(tripsId, "Day one", "0");
                server.Requests.AddNodeActionAddLinkRequest(tripsId, "Beach", "http://beach.example/", Globals.PermissionPrivate, "", "", "0");
                server.Requests.AddShareFolderInviteRequest(tripsId, new List<string> { "bob", "carol" });
                Assert.True(server.Send(), server.Error);

                server.LogIn("carol");
                Assert.Equal("Trips", SessionData.incomingFolderInvites.Single().name);
                server.Requests.AddShareFolderRejectRequest(tripsId);
                Assert.True(server.Send(), server.Error);
                Assert.Empty(SessionData.incomingFolderInvites);
                Assert.Null(LiveServer.FolderNamed("Trips"));

                server.LogIn("bob");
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
                Assert.Empty(LiveServer.FolderNamed("Trips").subscribedUsers);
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
                server.Requests.AddSendCalbeniaRequest("bob,carol", "Look", "http://look.example/", "see this");
                Assert.True(server.Send(), server.Error);
                Assert.Empty(SessionData.inboxBookmarks);

                foreach (string recipient in new[] { "bob", "carol" })
                {
                    server.LogIn(recipient);
                    Bookmark sent = SessionData.inboxBookmarks.Single();
                    Assert.Equal(new[] { "Look", "http://look.example/", "see this" }, new[] { sent.title, sent.url, sent.description });
                }
            }
        }
    }
}
