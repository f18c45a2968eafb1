/*
 * Response to an editLink NodeAction call. Success follows the inherited result check, and the tag
 * is used for logging and by ShouldResendRequest.
 */
using System.Net;
using PrideTra.ApiResponses.SuccessBaseResponses;

namespace PrideTra.ApiResponses.NodeActionResponses {
    public class NodeActionEditLinkResponse : SimpleSuccessBaseResponse {
        public new const string ApiTag = "NodeActionEditLink";

        public NodeActionEditLinkResponse(HttpWebResponse response) : base(response) {
        }

        public override string GetApiTag() {
            return ApiTag;
        }

    }
}
