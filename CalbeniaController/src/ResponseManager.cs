/*
 * Records every response of a run and copies the data of successful fetch responses into the
 * static SessionData. A failed response is handed to the shared ErrorReportManager instead and
 * changes no session data; RequestManager checks that error right after AddResponse to decide
 * whether to stop. Reset, which Controller calls before each run, starts both lists afresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideTra.ApiResponses;
using PrideTra.ApiResponses.BuddyListResponses;
using PrideTra;
using PrideTra.ApiResponses.ShareFolderResponses;

namespace CalbeniaController
{
    public class ResponseManager
    {
        /// <summary>
        /// Every response in arrival order, failed ones included, because AddResponse stores each
        /// response before checking whether it succeeded.
        /// </summary>
        List<ApiBaseResponse> responses;
        private ErrorReportManager errorManager;

        /// <summary>
        /// Distinct tags of successful responses, in order of first success. A tag seen twice is
        /// stored once, and failed responses are never recorded.
        /// </summary>
        private List<string> sentRequestTags;
        public ResponseManager(ErrorReportManager errorManager)
        {
            this.errorManager = errorManager;
            this.Reset();
        }
        public void Reset()
        {
            // Creates new lists rather than clearing the old ones, so a list fetched earlier
            // through Responses or SentRequestTags keeps the previous run's contents.
            responses = new List<ApiBaseResponse>();
            sentRequestTags = new List<string>();
        }

        public List<ApiBaseResponse> Responses
        {
            get
            {
                return responses;
            }
        }

        public List<string> SentRequestTags
        {
            get
            {
                return sentRequestTags;
            }
        }

        public void AddResponse(ApiBaseResponse response)
        {
            responses.Add(response);
            updateSessionDataFromResponse(response);
        }

        public void updateSessionDataFromResponse(ApiBaseResponse response)
        {
            if (!response.wasSuccessful)
            {
                // A failure overwrites any earlier error message and skips both tag recording and
                // session updates.
                errorManager.SetError(response);
                return;
            }

            if (!sentRequestTags.Contains(response.GetApiTag()))
            {
                sentRequestTags.Add(response.GetApiTag());
            }

            // Each data-bearing tag is cast to its concrete response type; the cast assumes the
            // tag matches that type and throws InvalidCastException if it does not. Tags that only
            // change server state, such as Login, the ShareFolder actions and the NodeAction
            // edits, update nothing here; their refreshes come from follow-up requests that
            // RequestManager queues.
            switch (response.GetApiTag())
            {
                case "Login":
                case "Logout":
                    break;
                case "GetTop10Bookmarks":
                    GetTop10BookmarksResponse getTop10BookmarksResponse = (GetTop10BookmarksResponse)response;
                    SessionData.UpdateTop10Bookmarks(getTop10BookmarksResponse.topTenBookmarks);
                    break;
                case "GetRecentlyAddedBookmarks":
                    GetRecentlyAddedBookmarksResponse getRecentlyAddedBookmarksResponse = (GetRecentlyAddedBookmarksResponse)response;
                    SessionData.UpdateRecentlyAddedBookmarks(getRecentlyAddedBookmarksResponse.recentlyAddedBookmarks);
                    break;
                case "BuddyListDisplay":
                    BuddyListDisplayResponse buddyListDisplayResponse = (BuddyListDisplayResponse)response;
                    SessionData.UpdateUserBuddies(buddyListDisplayResponse.buddyList);
                    break;
                case "GetFoldersAndLinks":
                    GetFoldersAndLinksResponse getFoldersAndLinksResponse = (GetFoldersAndLinksResponse)response;
                    // The folder fetch replaces bookmarks, folders, labels, the local tree and
                    // inbox bookmarks in one call.
                    SessionData.UpdateUserBookmarkData(getFoldersAndLinksResponse.bookmarkList, getFoldersAndLinksResponse.folderList, getFoldersAndLinksResponse.labelList, getFoldersAndLinksResponse.localBookmarksTree, getFoldersAndLinksResponse.inboxBookmarkList);
                    break;
                case "BuddyListGetIncomingBuddyRequests":
                    BuddyListGetIncomingBuddyRequestsResponse buddyListGetIncomingBuddyRequestsResponse = (BuddyListGetIncomingBuddyRequestsResponse)response;
                    SessionData.UpdateIncomingBuddyRequests(buddyListGetIncomingBuddyRequestsResponse.incomingBuddyRequests);
                    break;
                case "ShareFolderListInvites":
                    ShareFolderListInvitesResponse shareFolderListInviteResponse = (ShareFolderListInvitesResponse)response;
                    SessionData.UpdateIncomingFolderInvites(shareFolderListInviteResponse.incomingFolderInvites);
                    break;
                case "ShareFolderInvite":
                case "ShareFolderRevoke":
                case "ShareFolderAccept":
                case "ShareFolderReject":
                    break;
                case "NodeActionAddLink":
                case "NodeActionAddFolder":
                case "NodeActionDeleteLink":
                case "NodeActionDeleteFolder":
                case "NodeActionEditLink":
                case "NodeActionEditFolder":
                case "NodeActionMoveLink":
                case "NodeActionMoveFolder":
                default:
                    break;
            }
        }
    }
}
