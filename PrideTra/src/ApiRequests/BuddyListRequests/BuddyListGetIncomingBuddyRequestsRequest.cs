using PrideTra.ApiResponses;
using System.ComponentModel;
using System.Net;

namespace PrideTra.ApiRequests.BuddyListRequests
{
    public class BuddyListGetIncomingBuddyRequestsRequest : BuddyListBaseRequest
    {
        public const string ApiTag = "BuddyListGetIncomingBuddyRequests";

        /// <summary>
        /// The callback receives the result when the background request completes.
        /// </summary>
        public BuddyListGetIncomingBuddyRequestsRequest(RunWorkerCompletedEventHandler callbackFunction)
        : base(callbackFunction)
        {
            // Appends to the "action" entry the base class declares; the action name differs
            // from ApiTag, so the two must not be swapped.
            args["action"].Add("getBuddyRequests");
        }

        /// <summary>
        /// Wraps the server's reply in a BuddyListGetIncomingBuddyRequestsResponse.
        /// </summary>
        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response)
        {
            // The reply type must match this request's tag, or results reach the wrong handler.
            return new ApiResponses.BuddyListResponses.BuddyListGetIncomingBuddyRequestsResponse(response);
        }

        /// <summary>
        /// Gets the specific ApiTag that this Request class represents
        /// </summary>
        /// <returns>the ApiTag, via a static const string defined in this class</returns>
        public override string GetApiTag() { return ApiTag; }
    }
}
