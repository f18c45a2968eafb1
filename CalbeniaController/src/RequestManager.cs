/*
 * Keeps a FIFO queue of API requests and sends them one at a time on whichever thread calls
 * SendRequests. After each successful response it queues the refreshes that operation needs. Each
 * response goes to ResponseManager, which updates session data and records failures in the shared
 * ErrorReportManager; a recorded error fires the error handler and ends the run, with any
 * remaining requests still queued. Follow-up requests enter the same queue, so the draining loop
 * picks them up in the same run. The Add methods build a request and enqueue it, and the two Has
 * checks let callers decide whether to send and how long it may take.
 */
using System.Collections.Generic;
using PrideTra.Logging;
using PrideTra.ApiRequests;
using PrideTra;
using PrideTra.ApiRequests.InboxRequests;
using PrideTra.ApiResponses;
using PrideTra.ApiRequests.BuddyListRequests;
using PrideTra.ApiRequests.ShareFolderRequests;
using PrideTra.ApiRequests.NodeActionRequests;

namespace CalbeniaController
{
    public class RequestManager : IRequestManager
    {
        /// <summary>
        /// Requests go out in the order they were queued, with follow-ups placed behind anything
        /// already waiting. The queue is also the lock object for every access.
        /// </summary>
        private Queue<ApiBaseRequest> requestQueue;
        private ResponseManager responseManager;
        private ErrorReportManager errorManager;


        public RequestManager(ResponseManager responseManager, ErrorReportManager errorManager)
        {
            this.responseManager = responseManager;
            this.errorManager = errorManager;
            this.requestQueue = new Queue<ApiBaseRequest>();
        }

        // The screen thread queues while the background thread dequeues and scans, so every use
        // of the queue holds its lock.
        public void QueueRequest(ApiBaseRequest request)
        {
            lock (requestQueue)
            {
                requestQueue.Enqueue(request);
            }
        }

        /// <summary>
        /// Drops pending requests, for example those left in the queue when a run stops on an
        /// error.
        /// </summary>
        public void ClearRequests()
        {
            lock (requestQueue)
            {
                requestQueue.Clear();
            }
        }

        /// <summary>
        /// Sending is allowed when the session is logged in, or when the next request to go out is
        /// a Login. A Login further back does not count: while logged out, a queue of
        /// BuddyListDisplay then Login returns false, and an empty queue also returns false.
        /// </summary>
        public bool HasPermissionToSendRequests()
        {
            if (SessionData.loggedIn)
            {
                return true;
            }
            lock (requestQueue)
            {
                // Peek is only reached after Count is checked, so an empty queue does not throw
                // here.
                if (requestQueue.Count > 0 && requestQueue.Peek() != null && requestQueue.Peek().GetApiTag() == "Login")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reports lengthy work when more than one request is queued, or when the single queued
        /// request is a Login or GetFoldersAndLinks. For example, two queued requests give true, a
        /// lone BuddyListDisplay gives false, a lone Login gives true, and an empty queue gives
        /// false.
        /// </summary>
        public bool HasLengthyRequestsQueued()
        {
            lock (requestQueue)
            {
                if (requestQueue.Count > 1)
                {
                    return true;
                }
                foreach (ApiBaseRequest request in requestQueue)
                {
                    switch (request.GetApiTag())
                    {
                        case "Login":
                        case "GetFoldersAndLinks":
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Loops until the queue is empty, which includes requests added during the loop by
        /// AddFollowUpRequests or by another thread. Each request is sent synchronously, so the
        /// caller is blocked for the whole run. Controller calls this on a BackgroundWorker in
        /// SendRequests and on its own thread in SendRequestsNonThreaded.
        /// </summary>
        public void SendRequests()
        {
            while (requestQueue.Count > 0)
            {
                ApiBaseRequest request;
                lock (requestQueue)
                {
                    // Only the dequeue holds the lock; the web call runs outside it, so other
                    // threads can keep queueing while a request is in flight.
                    request = requestQueue.Dequeue();
                }
                Logger.LogMessage("Sending request - " + request.GetApiTag());

                ApiBaseResponse response = request.SendNonThreadedWebRequest();
                
                Logger.LogMessage("Receiving response - " + response.GetApiTag());
                // This must come before the error check, because AddResponse is what records a
                // failed response in the shared ErrorReportManager.
                responseManager.AddResponse(response);

                // ErrorDetected stays true until ErrorReportManager.Reset, which Controller calls
                // at the start of each run. On an error, the remaining queued requests are not
                // sent and stay in the queue.
                if (errorManager.ErrorDetected)
                {
                    errorManager.TriggerErrorHandler();
                    return;
                }

                // Follow-ups join the tail of the queue and are sent later in this same loop.
                AddFollowUpRequests(response);
            }
        }

        //while requests are being placed in the queue by the onscreen thread, this part of the program runs on the offscreen thread
        private void AddFollowUpRequests(ApiBaseResponse response)
        {
            // Failed responses add no follow-ups.
            if (!response.wasSuccessful)
            {
                return;
            }
            switch (response.GetApiTag())
            {
                // A successful Login queues these six in this order, without checking for copies
                // already queued.
                case "Login":
                    AddGetFoldersAndLinksRequest();
                    AddBuddyListGetIncomingBuddyRequestsRequest();
                    AddShareFolderListInvitesRequest();
                    AddGetTop10BookmarksRequest();
                    AddGetRecentlyAddedBookmarksRequest();
                    AddBuddyListDisplayRequest();
                    break;
                case "ShareFolderRevoke":
                case "NodeActionAddLink":
                case "NodeActionAddFolder":
                case "NodeActionDeleteLink":
                case "NodeActionDeleteFolder":
                case "NodeActionEditLink":
                case "NodeActionEditFolder":
                case "NodeActionMoveLink":
                case "NodeActionMoveFolder":
                    // Avoids stacking refreshes. If two NodeActionAddLink requests are queued back
                    // to back, the first response queues GetFoldersAndLinks behind the second
                    // request. The second response then finds it already waiting and adds nothing,
                    // so one refresh covers both edits.
                    if (QueueContainsRequest("GetFoldersAndLinks")) { break; }
                    AddGetFoldersAndLinksRequest();
                    break;
                case "BuddyListEditBuddy":
                case "BuddyListRemoveBuddy":
                    // Editing or removing a buddy refreshes both the folder tree and the buddy
                    // list, each only if it is not already queued.
                    if (!QueueContainsRequest("GetFoldersAndLinks")) { AddGetFoldersAndLinksRequest(); }
                    if (QueueContainsRequest("BuddyListDisplay")) { break; }
                    AddBuddyListDisplayRequest();
                    break;
                case "BuddyListAcceptBuddy":
                    // Accepting a buddy refreshes the buddy list and the incoming buddy requests,
                    // each only if it is not already waiting.
                    if (!QueueContainsRequest("BuddyListDisplay")) { AddBuddyListDisplayRequest(); }
                    if (QueueContainsRequest("BuddyListGetIncomingBuddyRequests")) { break; }
                    AddBuddyListGetIncomingBuddyRequestsRequest();
                    break;
                // Rejecting or accepting a shared folder refreshes the invite list and the folder
                // tree, skipping any that is already waiting.
                case "ShareFolderReject":
                    if (!QueueContainsRequest("ShareFolderListInvites")) { AddShareFolderListInvitesRequest(); }
                    if (QueueContainsRequest("GetFoldersAndLinks")) { break; }
                    AddGetFoldersAndLinksRequest();
                    break;
                case "ShareFolderAccept":
                    if (!QueueContainsRequest("ShareFolderListInvites")) { AddShareFolderListInvitesRequest(); }
                    if (!QueueContainsRequest("GetFoldersAndLinks")) { AddGetFoldersAndLinksRequest(); }
                    break;
                case "GetRandomBookmark":
                case "Logout":
                case "BuddyListGetIncomingBuddyRequests":
                case "ShareFolderListInvites":
                case "BuddyListDisplay":
                case "GetTop10Bookmarks":
                case "GetRecentlyAddedBookmarks":
                case "GetFoldersAndLinks":
                // Unlisted tags such as ShareFolderInvite, and all the fetch responses, add
                // nothing, so a fetch response does not queue another fetch.
                default:
                    break;
            }
        }

        /// <summary>
        /// Does an exact, case-sensitive match on the API tag over every pending request. It sees
        /// only what is still queued, not the request currently being sent.
        /// </summary>
        private bool QueueContainsRequest(string apiTag)
        {
            lock (requestQueue)
            {
                foreach (ApiBaseRequest request in requestQueue)
                {
                    if (request.GetApiTag() == apiTag)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        //THIS PART IS ALL CODE TO TAKE THE METHODS OF ApiBaseRequests and make them more user friendly for queue handling questions
        public void AddGetFoldersAndLinksRequest()
        {
            // Like every Add helper below, this builds one request and appends it at the tail of
            // the queue; nothing is sent until SendRequests runs.
            GetFoldersAndLinksRequest request = new GetFoldersAndLinksRequest(null);
            QueueRequest(request);
        }

        public void AddGetRandomBookmarkRequest()
        {
            GetRandomBookmarkRequest request = new GetRandomBookmarkRequest(null);
            QueueRequest(request);
        }

        public void AddGetRecentlyAddedBookmarksRequest()
        {
            GetRecentlyAddedBookmarksRequest request = new GetRecentlyAddedBookmarksRequest(null);
            QueueRequest(request);
        }

        public void AddGetRecommendedBookmarksRequest()
        {
            GetRecommendedBookmarksRequest request = new GetRecommendedBookmarksRequest(null);
            QueueRequest(request);
        }

        public void AddGetTop10BookmarksRequest()
        {
            GetTop10BookmarksRequest request = new GetTop10BookmarksRequest(null);
            QueueRequest(request);
        }

        /// <summary>
        /// Credentials are passed as given. For sending to be permitted while logged out, this
        /// Login must be at the head of the queue, as HasPermissionToSendRequests checks.
        /// </summary>
        public void AddLoginRequest(string clientName, string clientPass, string keepCookie, string encrypted)
        {
            LoginRequest request = new LoginRequest(clientName, clientPass, keepCookie, encrypted, null);
            QueueRequest(request);
        }

        public void AddLogoutRequest()
        {
            LogoutRequest request = new LogoutRequest(null);
            QueueRequest(request);
        }

        public void AddBuddyListAcceptBuddyRequest(string username, string accepted)
        {
            BuddyListAcceptBuddyRequest request = new BuddyListAcceptBuddyRequest(username, accepted, null);
            QueueRequest(request);
        }

        public void AddBuddyListAddBuddyRequest(string username, string nickname)
        {
            BuddyListAddBuddyRequest request = new BuddyListAddBuddyRequest(username, nickname, null);
            QueueRequest(request);
        }

        public void AddBuddyListDisplayRequest()
        {
            BuddyListDisplayRequest request = new BuddyListDisplayRequest(null);
            QueueRequest(request);
        }

        public void AddBuddyListEditBuddyRequest(string username, string nickname)
        {
            BuddyListEditBuddyRequest request = new BuddyListEditBuddyRequest(username, nickname, null);
            QueueRequest(request);
        }

        public void AddBuddyListGetIncomingBuddyRequestsRequest()
        {
            BuddyListGetIncomingBuddyRequestsRequest request = new BuddyListGetIncomingBuddyRequestsRequest(null);
            QueueRequest(request);
        }

        public void AddBuddyListGetSentBuddyRequestsRequest()
        {
            BuddyListGetSentBuddyRequestsRequest request = new BuddyListGetSentBuddyRequestsRequest(null);
            QueueRequest(request);
        }

        public void AddBuddyListRemoveBuddyRequest(string username)
        {
            BuddyListRemoveBuddyRequest request = new BuddyListRemoveBuddyRequest(username, null);
            QueueRequest(request);
        }

        public void AddSendCalbeniaRequest(string buddies, string linkName, string linkURL, string linkDescription)
        {
            SendCalbeniaRequest request = new SendCalbeniaRequest(buddies, linkName, linkURL, linkDescription, null);
            QueueRequest(request);
        }

        public void AddNodeActionAddFolderRequest(string parentFolderID, string folderName, string toolbarPosition)
        {
            NodeActionAddFolderRequest request = new NodeActionAddFolderRequest(parentFolderID, folderName, toolbarPosition, null);
            QueueRequest(request);
        }

        public void AddNodeActionAddLinkRequest(string parentFolderID, string linkName, string linkURL, string linkPermission, string linkDescription, string labelNames, string toolbarPosition)
        {
            NodeActionAddLinkRequest request = new NodeActionAddLinkRequest(parentFolderID, linkName, linkURL, linkPermission, linkDescription, labelNames, toolbarPosition, null);
            QueueRequest(request);
        }

        public void AddNodeActionDeleteFolderRequest(string folderID)
        {
            NodeActionDeleteFolderRequest request = new NodeActionDeleteFolderRequest(folderID, null);
            QueueRequest(request);
        }

        public void AddNodeActionDeleteLinkRequest(string linkID)
        {
            NodeActionDeleteLinkRequest request = new NodeActionDeleteLinkRequest(linkID, null);
            QueueRequest(request);
        }

        public void AddNodeActionEditFolderRequest(string folderID, string folderName, string toolbarPosition)
        {
            NodeActionEditFolderRequest request = new NodeActionEditFolderRequest(folderID, folderName, toolbarPosition, null);
            QueueRequest(request);
        }


        public void AddNodeActionEditLinkRequest(string linkID, string linkName, string linkURL, string linkPermission, string linkDescription, string labelNames, string toolbarPosition)
        {
            NodeActionEditLinkRequest request = new NodeActionEditLinkRequest(linkID, linkName, linkURL, linkPermission, linkDescription, labelNames, toolbarPosition, null);
            QueueRequest(request);
        }

        public void AddNodeActionMoveFolderRequest(string folderID, string destFolderID)
        {
            NodeActionMoveFolderRequest request = new NodeActionMoveFolderRequest(folderID, destFolderID, null);
            QueueRequest(request);
        }
        public void AddNodeActionMoveLinkRequest(string linkID, string destFolderID)
        {
            NodeActionMoveLinkRequest request = new NodeActionMoveLinkRequest(linkID, destFolderID, null);
            QueueRequest(request);
        }

        public void AddShareFolderAcceptRequest(string folderId)
        {
            ShareFolderAcceptRequest request = new ShareFolderAcceptRequest(folderId, null);
            QueueRequest(request);
        }

        public void AddShareFolderInviteRequest(string folderId, List<string> buddies)
        {
            ShareFolderInviteRequest request = new ShareFolderInviteRequest(folderId, buddies, null);
            QueueRequest(request);
        }

        public void AddShareFolderListInvitesRequest()
        {
            ShareFolderListInvitesRequest request = new ShareFolderListInvitesRequest(null);
            QueueRequest(request);
        }

        public void AddShareFolderRejectRequest(string folderId)
        {
            ShareFolderRejectRequest request = new ShareFolderRejectRequest(folderId, null);
            QueueRequest(request);
        }

        public void AddShareFolderRevokeRequest(string folderId, List<string> buddies)
        {
            ShareFolderRevokeRequest request = new ShareFolderRevokeRequest(folderId, buddies, null);
            QueueRequest(request);
        }
    }
}
