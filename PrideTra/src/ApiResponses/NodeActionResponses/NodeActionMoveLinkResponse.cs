/*
 * Response tagged NodeActionMoveLink. Beyond the inherited result check it adds only its tag,
 * which is used in the log line and the resend test.
 */
using System.Net;
using PrideTra.ApiResponses.SuccessBaseResponses;

namespace PrideTra.ApiResponses.NodeActionResponses {
    public class NodeActionMoveLinkResponse : SimpleSuccessBaseResponse {
        public new const string ApiTag = "NodeActionMoveLink";

        public NodeActionMoveLinkResponse(HttpWebResponse response) : base(response) {
        }

        public override string GetApiTag() {
            return ApiTag;
        }

    }
}
