using System.ComponentModel;
using System.Net;
using System.Collections.Generic;
using PrideTra.ApiResponses;
using PrideTra.ApiResponses.ShareFolderResponses;

namespace PrideTra.ApiRequests.ShareFolderRequests
{
    /// <summary>
    /// A shared folder request with an args Dictionary with 3 parameters:
    /// 1. name=action       (always has a value of 'invite')
    /// 2. name=folderid     (the ID of the folder to be shared)
    /// 3. name=username     (the buddies to be invited are listed here)
    /// </summary>
    public class ShareFolderInviteRequest : ShareFolderBaseRequest
    {
        /// <summary>
        /// Tag shared with ShareFolderInviteResponse.
        /// </summary>
        public const string ApiTag = "ShareFolderInvite";

        public ShareFolderInviteRequest(string folderId, List<string> buddies, RunWorkerCompletedEventHandler callbackFunction)
            : base(callbackFunction)
        {
            args["action"].Add("invite");
            args["folderid"].Add(folderId);
            // Replaces the empty list with the caller's list, so every buddy becomes a repeated
            // "username" value. Changes to that list afterwards are sent as well.
            args["username"] = buddies;
        }

        /// <summary>
        /// "username" is still added here so the indexer assignment replaces an existing key.
        /// </summary>
        protected override void AddArgumentKeys()
        {
            args.Add("action", new List<string>());
            args.Add("folderid", new List<string>());
            args.Add("username", new List<string>());
        }

        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response)
        {
            return new ShareFolderInviteResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
