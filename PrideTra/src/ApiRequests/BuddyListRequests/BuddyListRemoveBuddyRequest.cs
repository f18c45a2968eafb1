using System.ComponentModel;
using System.Net;
using System.Collections.Generic;
using PrideTra.ApiResponses;
using PrideTra.ApiResponses.BuddyListResponses;

namespace PrideTra.ApiRequests.BuddyListRequests
{
    /// <summary>
    /// A buddy list request with an args Dictionary with 2 parameters:
    /// 1. name=action   (always has a value of 'remove')
    /// 2. name=name     (the username of the buddy to be removed)
    /// </summary>
    public class BuddyListRemoveBuddyRequest : BuddyListBaseRequest
    {
        /// <summary>
        /// Tag shared with BuddyListRemoveBuddyResponse.
        /// </summary>
        public const string ApiTag = "BuddyListRemoveBuddy";

        

        /// <summary>
        /// The username goes under the "name" key, the parameter name this servlet expects for the
        /// buddy.
        /// </summary>
        public BuddyListRemoveBuddyRequest(string username, RunWorkerCompletedEventHandler callbackFunction)
            : base(callbackFunction)
        {
            args["action"].Add("remove");
            args["name"].Add(username);
        }

        /// <summary>
        /// Keys must match the constructor's indexers exactly, including case.
        /// </summary>
        protected override void AddArgumentKeys()
        {
            args.Add("action", new List<string>());
            args.Add("name", new List<string>());
        }

        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response)
        {
            return new BuddyListRemoveBuddyResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
