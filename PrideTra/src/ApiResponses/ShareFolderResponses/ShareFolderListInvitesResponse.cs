using System;
using System.Net;
using PrideTra.ApiResponses.SuccessBaseResponses;
using System.Linq;

namespace PrideTra.ApiResponses.ShareFolderResponses
{
    /// <summary>
    /// The response to a request for the incoming shared folder invites. When
    /// successful, the folders of the response are read into a folder list.
    /// </summary>
    public class ShareFolderListInvitesResponse : SimpleSuccessBaseResponse
    {
        /// <summary>
        /// Tag shared with ShareFolderListInvitesRequest.
        /// </summary>
        public const string ApiTag = "ShareFolderListInvites";
        public FolderList incomingFolderInvites = new FolderList();

        public ShareFolderListInvitesResponse(HttpWebResponse response)
            : base(response)
        {
            // On failure incomingFolderInvites stays an empty list.
            if (wasSuccessful)
            {
                buildFoldersList();
            }
        }

        protected void buildFoldersList()
        {
            // A successful reply without a folders element leaves the list empty instead of
            // throwing.
            if (!xmlObjects.Keys.Contains("folders"))
                return;

            string folders = xmlObjects["folders"];
            incomingFolderInvites = new FolderList(folders);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
