using System.ComponentModel;
using System.Net;
using System.Collections.Generic;
using PrideTra.ApiResponses;
using PrideTra.ApiResponses.ShareFolderResponses;

namespace PrideTra.ApiRequests.ShareFolderRequests
{
    /// <summary>
    /// A shared folder request with an args Dictionary with 2 parameters:
    /// 1. name=action       (always has a value of 'reject')
    /// 2. name=folderid     (the ID of the folder whose invite is rejected)
    /// </summary>
    public class ShareFolderRejectRequest : ShareFolderBaseRequest
    {
        /// <summary>
        /// Tag shared with ShareFolderRejectResponse.
        /// </summary>
        public const string ApiTag = "ShareFolderReject";

        /// <summary>
        /// Only the folder ID is sent; the invite is rejected for the logged-in user.
        /// </summary>
        public ShareFolderRejectRequest(string folderId, RunWorkerCompletedEventHandler callbackFunction)
            : base(callbackFunction)
        {
            args["action"].Add("reject");
            args["folderid"].Add(folderId);
        }

        /// <summary>
        /// Keys must match the constructor's indexers, including the lower-case "folderid".
        /// </summary>
        protected override void AddArgumentKeys()
        {
            args.Add("action", new List<string>());
            args.Add("folderid", new List<string>());
        }

        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response)
        {
            return new ShareFolderRejectResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
