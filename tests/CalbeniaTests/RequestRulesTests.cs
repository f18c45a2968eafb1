/*
 * Checks rules that requests keep before anything is sent: how a request string is built and
 * encoded, when the queue may be sent before login, and when the queue counts as lengthy. No
 * server is started, because these tests only build requests and ask the RequestManager.
 */
using System.Collections.Generic;
using CalbeniaController;
using PrideTra;
using PrideTra.ApiRequests.NodeActionRequests;
using PrideTra.ApiRequests.ShareFolderRequests;
using Xunit;

// SessionData is static and the log file is opened without sharing, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalbeniaTests
{
    public class RequestRulesTests
    {
        [Fact]
        public void BuildRequestStringEncodesValuesAndSkipsBlankKeys()
        {
            // The description is only spaces and the labels are empty, so both keys are left out.
            // Spaces and the URL's special characters are escaped in lowercase hex.
            NodeActionAddLinkRequest request = new NodeActionAddLinkRequest("1", "My Page", "http://a.b/?q=1&r=2", "public", "  ", "", "1", null);
            Assert.Equal("h/NodeAction?agent=ext&action=addLink&parentFolderID=1&linkName=My%20Page&linkURL=http%3a%2f%2fa.b%2f%3fq%3d1%26r%3d2&linkPermission=public&toolbarPosition=1",
                request.BuildRequestString("h", request.GetServletName()));

            // A skipped last key still leaves the separator written before it.
            request = new NodeActionAddLinkRequest("1", "a", "u", "private", "", "", "", null);
            Assert.EndsWith("&linkPermission=private&", request.BuildRequestString("h", "NodeAction"));

            // A list of users repeats the username key once for each user, in list order.
            ShareFolderInviteRequest invite = new ShareFolderInviteRequest("7", new List<string> { "bob", "carol" }, null);
            Assert.Equal("h/ShareFolder?agent=ext&action=invite&folderid=7&username=bob&username=carol", invite.BuildRequestString("h", "ShareFolder"));
        }

        [Fact]
        public void OnlyALoginAtTheHeadOfTheQueueMaySendBeforeLogin()
        {
            SessionData.loggedIn = false;
            RequestManager requestManager = new Controller().RequestManager;
            Assert.False(requestManager.HasPermissionToSendRequests());

            requestManager.AddGetTop10BookmarksRequest();
            requestManager.AddLoginRequest("alice", "secret", "no", "no");
            // A login queued behind another request does not give permission to send.
            Assert.False(requestManager.HasPermissionToSendRequests());

            requestManager.ClearRequests();
            requestManager.AddLoginRequest("alice", "secret", "no", "no");
            requestManager.AddGetTop10BookmarksRequest();
            // With the login at the head of the queue, the requests after it may go too.
            Assert.True(requestManager.HasPermissionToSendRequests());

            requestManager.ClearRequests();
            // Once the user is logged in, even an empty queue may be sent. The flag is reset in
            // finally so later tests start logged out.
            SessionData.loggedIn = true;
            try
            {
                Assert.True(requestManager.HasPermissionToSendRequests());
            }
            finally
            {
                SessionData.loggedIn = false;
            }
        }

        [Fact]
        public void ALoginAndAnyQueueOfTwoCountAsLengthy()
        {
            RequestManager requestManager = new Controller().RequestManager;
            Assert.False(requestManager.HasLengthyRequestsQueued());

            requestManager.AddGetTop10BookmarksRequest();
            // One ordinary request is not lengthy, but a second one makes the queue count as
            // lengthy.
            Assert.False(requestManager.HasLengthyRequestsQueued());
            requestManager.AddBuddyListDisplayRequest();
            Assert.True(requestManager.HasLengthyRequestsQueued());

            requestManager.ClearRequests();
            requestManager.AddLoginRequest("alice", "secret", "no", "no");
            // A login on its own already counts as lengthy.
            Assert.True(requestManager.HasLengthyRequestsQueued());
        }
    }
}
