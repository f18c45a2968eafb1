using System.ComponentModel;
using System.Net;
using System.Collections.Generic;
using PrideTra.ApiResponses;
using PrideTra.ApiResponses.BuddyListResponses;

namespace PrideTra.ApiRequests.BuddyListRequests
{
    /// <summary>
    /// A buddy list request with an args Dictionary with 1 parameter:
    /// 1. name=action   (always has a value of 'display')
    /// </summary>
    public class BuddyListDisplayRequest : BuddyListBaseRequest
    {
        /// <summary>
        /// Tag shared with BuddyListDisplayResponse.
        /// </summary>
        public const string ApiTag = "BuddyListDisplay";

        /// <summary>
        /// The only argument is the action; the "action" key must already exist when this runs.
        /// </summary>
        public BuddyListDisplayRequest(RunWorkerCompletedEventHandler callbackFunction)
            : base(callbackFunction)
        {
            args["action"].Add("display");
        }

        /// <summary>
        /// The response parses the buddylist element when successful.
        /// </summary>
        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response)
        {
            return new BuddyListDisplayResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
