/*
 * Response to a BuddyListAcceptBuddy call. Success comes from the inherited result check; the
 * class adds only its tag.
 */
using System.Net;
using PrideTra.ApiResponses.SuccessBaseResponses;

namespace PrideTra.ApiResponses.BuddyListResponses {
    public class BuddyListAcceptBuddyResponse : SimpleSuccessBaseResponse {
        public new const string ApiTag = "BuddyListAcceptBuddy";

        public BuddyListAcceptBuddyResponse(HttpWebResponse response) : base(response) {
        }

        public override string GetApiTag() {
            return ApiTag;
        }
    }
}
