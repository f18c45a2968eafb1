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
        /// Declares "username" too, although the constructor replaces its list with the caller's.
        /// </summary>
        protected override void AddArgumentKeys()
        {
            args.Add("action", new List<string>());
            args.Add("folderid", new List<string>());
            args.Add("username", new List<string>());
        }

        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response)
        {
            return new ShareFolderRevokeResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
