/*
 * Response tagged ShareFolderAccept. Success is the inherited result check, and no reply data is
 * read beyond xmlObjects.
 */
using System.Net;
using PrideTra.ApiResponses.SuccessBaseResponses;

namespace PrideTra.ApiResponses.ShareFolderResponses {
    public class ShareFolderAcceptResponse : SimpleSuccessBaseResponse {
        public new const string ApiTag = "ShareFolderAccept";

        public ShareFolderAcceptResponse(HttpWebResponse response) : base(response) { }

        public override string GetApiTag() {
            return ApiTag;
        }
    }
}
