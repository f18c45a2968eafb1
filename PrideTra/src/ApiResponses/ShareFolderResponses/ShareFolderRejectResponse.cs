/*
 * Response tagged ShareFolderReject. Success is the inherited result check, and no reply data is
 * read beyond xmlObjects.
 */
using System.Net;
using PrideTra.ApiResponses.SuccessBaseResponses;

namespace PrideTra.ApiResponses.ShareFolderResponses {
    public class ShareFolderRejectResponse : SimpleSuccessBaseResponse {
        public new const string ApiTag = "ShareFolderReject";

        public ShareFolderRejectResponse(HttpWebResponse response) : base(response) { }

        public override string GetApiTag() {
            return ApiTag;
        }
    }
}
