/*
 * Asks the server for pending buddy requests by sending only action "viewPendingBuddyRequests",
 * and wraps the reply in a BuddyListGetSentBuddyRequestsResponse.
 */
using PrideTra.ApiResponses.BuddyListResponses;
namespace PrideTra.ApiRequests.BuddyListRequests
{
    public class BuddyListGetSentBuddyRequestsRequest : BuddyListBaseRequest
    {
        public const string ApiTag = "BuddyListGetSentBuddyRequests";

        public BuddyListGetSentBuddyRequestsRequest(System.ComponentModel.RunWorkerCompletedEventHandler callbackFunction) : base(callbackFunction)
        {
            // This class registers no keys of its own, so the "action" key written here must come
            // from the inherited key setup.
            args["action"].Add("viewPendingBuddyRequests");
        }

        protected override PrideTra.ApiResponses.ApiBaseResponse GetApiResponse(System.Net.HttpWebResponse response)
        {
            return new BuddyListGetSentBuddyRequestsResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
