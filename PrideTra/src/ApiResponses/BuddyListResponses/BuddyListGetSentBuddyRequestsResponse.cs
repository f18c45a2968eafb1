/*
 * Response tagged BuddyListGetSentBuddyRequests. It reads nothing beyond the base parse, so
 * success rests only on the result element's first child.
 */
using System.Net;
using PrideTra.ApiResponses.SuccessBaseResponses;

namespace PrideTra.ApiResponses.BuddyListResponses {
    public class BuddyListGetSentBuddyRequestsResponse : SimpleSuccessBaseResponse {
        public new const string ApiTag = "BuddyListGetSentBuddyRequests";

        public BuddyListGetSentBuddyRequestsResponse(HttpWebResponse response) : base(response) {
        }

        public override string GetApiTag() {
            return ApiTag;
        }
    }
}
