using System.ComponentModel;
using System.Net;
using System.Collections.Generic;
using PrideTra.ApiResponses;
using PrideTra.ApiResponses.BuddyListResponses;

namespace PrideTra.ApiRequests.BuddyListRequests
{
    /// <summary>
    /// A buddy list request with an args Dictionary with 3 parameters:
    /// 1. name=action          (has a value of 'setBuddyRequests')
    /// 2. name=UserName        (the username of the requesting buddy)
    /// 3. name=Accepted        (the answer to the buddy request)
    /// </summary>
    public class BuddyListAcceptBuddyRequest : BuddyListBaseRequest
    {
        /// <summary>
        /// Tag shared with BuddyListAcceptBuddyResponse.
        /// </summary>
        public const string ApiTag = "BuddyListAcceptBuddy";

        /// <summary>
        /// accepted is sent as given, so the same request both accepts and declines depending on
        /// its value.
        /// </summary>
        public BuddyListAcceptBuddyRequest(string username, string accepted, RunWorkerCompletedEventHandler callbackFunction)
            : base(callbackFunction)
        {
            args["action"].Add("setBuddyRequests");
            args["UserName"].Add(username);
            args["Accepted"].Add(accepted);
        }

        /// <summary>
        /// The key names are capitalised, unlike most requests; the constructor must use the same
        /// case.
        /// </summary>
        protected override void AddArgumentKeys()
        {
            args.Add("action", new List<string>());
            args.Add("UserName", new List<string>());
            args.Add("Accepted", new List<string>());
        }

        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response)
        {
            return new BuddyListAcceptBuddyResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
