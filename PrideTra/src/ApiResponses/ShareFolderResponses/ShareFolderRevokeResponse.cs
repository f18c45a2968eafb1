using PrideTra.ApiResponses.SuccessBaseResponses;
using System.Net;

namespace PrideTra.ApiResponses.ShareFolderResponses
{
    public class ShareFolderRevokeResponse : SimpleSuccessBaseResponse
    {
        /// <summary>
        /// Tag reported by GetApiTag to identify a share-folder revoke reply.
        /// </summary>
        public const string ApiTag = "ShareFolderRevoke";

        /// <summary>
        /// All parsing of the reply is left to the simple success base.
        /// </summary>
        public ShareFolderRevokeResponse(HttpWebResponse response) : base(response) { }

        /// <summary>
        /// Gets the specific ApiTag that this Response class represents
        /// </summary>
        /// <returns>the Request's ApiTag, via a const string defined in this class</returns>
        public override string GetApiTag() { return ApiTag; }
    }
}
