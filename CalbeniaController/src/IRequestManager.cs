/*
 * Declares the queueing operations offered to callers. Each Add method builds one API request from
 * its arguments and places it in the queue without sending it. Sending, clearing, and the
 * permission and length checks are not part of this contract and exist only on RequestManager.
 */
using System.Collections.Generic;

namespace CalbeniaController
{
    public interface IRequestManager
    {
        void AddBuddyListAcceptBuddyRequest(string username, string accepted);

        void AddBuddyListAddBuddyRequest(string username, string nickname);

        void AddBuddyListDisplayRequest();

        void AddBuddyListEditBuddyRequest(string username, string nickname);

        void AddBuddyListGetIncomingBuddyRequestsRequest();

        void AddBuddyListGetSentBuddyRequestsRequest();

        void AddBuddyListRemoveBuddyRequest(string username);

        void AddGetFoldersAndLinksRequest();

        void AddGetRandomBookmarkRequest();

        void AddGetRecentlyAddedBookmarksRequest();

        void AddGetRecommendedBookmarksRequest();

        void AddGetTop10BookmarksRequest();

        /// <summary>
        /// All four values are strings, including keepCookie and encrypted, and they are handed to
        /// the request as given.
        /// </summary>
        void AddLoginRequest(string clientName, string clientPass, string keepCookie, string encrypted);

        void AddLogoutRequest();

        void AddNodeActionAddFolderRequest(string parentFolderID, string folderName, string toolbarPosition);

        /// <summary>
        /// Every field, including the IDs and the toolbar position, is a string passed through
        /// unchanged.
        /// </summary>
        void AddNodeActionAddLinkRequest(string parentFolderID, string linkName, string linkURL, string linkPermission, string linkDescription, string labelNames, string toolbarPosition);

        void AddNodeActionDeleteFolderRequest(string folderID);

        void AddNodeActionDeleteLinkRequest(string linkID);

        void AddNodeActionEditFolderRequest(string folderID, string folderName, string toolbarPosition);

        void AddNodeActionEditLinkRequest(string linkID, string linkName, string linkURL, string linkPermission, string linkDescription, string labelNames, string toolbarPosition);

        void AddNodeActionMoveFolderRequest(string folderID, string destFolderID);

        void AddNodeActionMoveLinkRequest(string linkID, string destFolderID);

        /// <summary>
        /// Here buddies is a single string, whereas the share folder invite and revoke methods take
        /// a list.
        /// </summary>
        void AddSendCalbeniaRequest(string buddies, string linkName, string linkURL, string linkDescription);

        void AddShareFolderAcceptRequest(string folderId);

        void AddShareFolderInviteRequest(string folderId, List<string> buddies);

        void AddShareFolderListInvitesRequest();

        void AddShareFolderRejectRequest(string folderId);

        void AddShareFolderRevokeRequest(string folderId, List<string> buddies);


    }
}
