/*
 * Each test queues requests on a LiveServer, runs Send, then checks the result, the error text,
 * which tags went out and the shared static SessionData, including whether the user is still
 * logged in.
 */
using System.Linq;
using System.Net;
using PrideTra;
using Xunit;

namespace CalbeniaTests
{
    /// <summary>
    /// The rules of a send run that every job rests on: the first failure stops it, and a lost session
    /// is renewed.
    /// </summary>
    public class SendRunTests
    {
        [Fact]
        public void AWrongPasswordStopsTheRunAndHandsTheReplyToTheErrorHandler()
        {
            using (LiveServer server = new LiveServer())
            {
                // The wrong password comes before a bookmark request, so the run can be seen
                // stopping at the first failed reply.
                server.Requests.AddLoginRequest("alice", "wrong", "no", "no");
                server.Requests.AddGetTop10BookmarksRequest();

                Assert.False(server.Send());
                Assert.Contains("FAILURE", server.Error);
                // Only "Login" was sent, which shows the bookmark request never went out.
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
                // The test expects deleting link "999" to be refused, which gives the first
                // failure in a logged-in run.
                server.Requests.AddNodeActionDeleteLinkRequest("999");
                server.Requests.AddGetTop10BookmarksRequest();

                Assert.False(server.Send());
                // The error is exactly the single reply received, so the queued bookmark request
                // got no answer.
                Assert.Equal(server.Controller.ResponseManager.Responses.Single().responseString, server.Error);
                Assert.Contains("FAILURE", server.Error);
                Assert.Empty(server.Controller.ResponseManager.SentRequestTags);
            }
        }

        [Fact]
        public void ALostSessionLogsInAgainAndSendsTheChangeOnceMore()
        {
            using (LiveServer server = new LiveServer())
            {
                server.LogIn("alice");
                // An empty cookie collection drops the session cookies, so the next change meets a
                // lost session.
                SessionData.UpdateCookies(new CookieCollection());

                server.AddLink("After", "http://after.example/", Globals.PermissionPublic);
                // Exactly one "After" bookmark shows the change took effect once after the new
                // login and resend.
                Assert.Single(SessionData.userBookmarks, b => b.title == "After");
            }
        }
    }
}
