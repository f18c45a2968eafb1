using System.Linq;
using PrideTra;
using Xunit;

namespace CalbeniaTests
{
    /// <summary>
    /// The rules of a send run that every job rests on: the first failure stops it, a lost session
    /// is renewed, and each change queues its refresh once.
    /// </summary>
    public class SendRunTests
    {
        [Fact]
        public void AWrongPasswordStopsTheRunAndHandsTheReplyToTheErrorHandler()
        {
            using (LiveServer server = new LiveServer())
            {
                server.Requests.AddLoginRequest("alice", "wrong", "no", "no");
                server.Requests.AddGetTop10BookmarksRequest();

                Assert.False(server.Send());
                Assert.Contains("FAILURE", server.Error);
                Assert.Equal(new[] { "Login" }, server.SentTags);
                Assert.False(SessionData.loggedIn);
            }
        }

        [Fact]
        public void AFailedChangeStopsTheRestOfTheQueue()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("alice");
                server.Requests.AddNodeActionDeleteLinkRequest("999");
                server.Requests.AddGetTop10BookmarksRequest();

                Assert.False(server.Send());
                Assert.Equal(server.Controller.ResponseManager.Responses.Single().responseString, server.Error);
                Assert.Contains("FAILURE", server.Error);
                Assert.Empty(server.Controller.ResponseManager.SentRequestTags);
            }
        }

        [Fact]
        public void ALostSessionLogsInAgainAndSendsTheRequestOnceMore()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("alice");
                server.Server.EndAllSessions();

                server.Requests.AddGetTop10BookmarksRequest();
                Assert.True(server.Send(), server.Error);
                Assert.Equal(new[] { "GetTop10Bookmarks" }, server.SentTags);

                // NodeAction failures are resent whatever the message says.
                server.Server.EndAllSessions();
                server.AddLink("After", "http://after.example/", Globals.PermissionPublic);
                Assert.Single(SessionData.userBookmarks, b => b.title == "After");
            }
        }

        [Fact]
        public void EachChangeQueuesItsRefreshOnce()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("alice");
                server.Requests.AddNodeActionAddFolderRequest(server.RootId.ToString(), "One", "0");
                server.Requests.AddNodeActionAddFolderRequest(server.RootId.ToString(), "Two", "0");

                Assert.True(server.Send(), server.Error);
                Assert.Equal(new[] { "NodeActionAddFolder", "NodeActionAddFolder", "GetFoldersAndLinks" }, server.SentTags);
            }
        }
    }
}
