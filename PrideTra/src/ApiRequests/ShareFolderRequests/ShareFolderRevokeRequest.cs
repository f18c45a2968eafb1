using System.ComponentModel;
using System.Net;
using System.Collections.Generic;
using PrideTra.ApiResponses;
using PrideTra.ApiResponses.ShareFolderResponses;

namespace PrideTra.ApiRequests.ShareFolderRequests
{
    /// <summary>
    /// A shared folder request with an args Dictionary with 3 parameters:
    /// 1. name=action       (always has a value of 'revoke')
    /// 2. name=folderid     (the ID of the shared folder)
    /// 3. name=username     (the buddies whose access is revoked are listed here)
    /// </summary>
    public class ShareFolderRevokeRequest : ShareFolderBaseRequest
    {
        /// <summary>
        /// Tag shared with ShareFolderRevokeResponse.
        /// </summary>
        public const string ApiTag = "ShareFolderRevoke";

        public ShareFolderRevokeRequest(string folderId, List<string> buddies, RunWorkerCompletedEventHandler callbackFunction)
            : base(callbackFunction)
        {
            args["action"].Add("revoke");
            args["folderid"].Add(folderId);
            // The caller's list becomes the "username" values, one per buddy, and is held by
            // reference.
            args["username"] = buddies;
        }

        /// <summary>
        /// "username" must exist here because the constructor assigns through the indexer.
        /// </summary>
        protected override void AddArgumentKeys()
        {
            args.Add("action", new List<string>());
            args.Add("folderid", new List<string>());
            args.Add("username", new List<string>());
        }

        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response)
        {
            ShareFolderRevokeResponse loginResponse = new ShareFolderRevokeResponse(response);
            return loginResponse;
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
