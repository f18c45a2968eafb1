using System.Net;
using PrideTra.ApiResponses.SuccessBaseResponses;

namespace PrideTra.ApiResponses.ShareFolderResponses
{
    /// <summary>
    /// The response to a shared folder invite request. The response can be
    /// successful or unsuccessful.
    /// </summary>
    public class ShareFolderInviteResponse : SimpleSuccessBaseResponse
    {
        /// <summary>
        /// Tag shared with ShareFolderInviteRequest. Success is decided entirely by the base
        /// response.
        /// </summary>
        public const string ApiTag = "ShareFolderInvite";

        public ShareFolderInviteResponse(HttpWebResponse response)
            : base(response)
        {}


        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
