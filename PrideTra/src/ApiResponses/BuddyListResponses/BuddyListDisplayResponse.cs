using System;
using System.Net;
using PrideTra.ApiResponses.SuccessBaseResponses;
using System.Linq;

namespace PrideTra.ApiResponses.BuddyListResponses
{
    /// <summary>
    /// The response to a buddy list display request. When successful, the
    /// buddylist of the response is read into a buddy list.
    /// </summary>
    public class BuddyListDisplayResponse : SimpleSuccessBaseResponse
    {
        /// <summary>
        /// Tag shared with BuddyListDisplayRequest.
        /// </summary>
        public const string ApiTag = "BuddyListDisplay";
        public BuddyList buddyList = new BuddyList();

        public BuddyListDisplayResponse(HttpWebResponse response)
            : base(response)
        {
            // On failure buddyList stays an empty list, never null.
            if (wasSuccessful)
            {
                buildBuddyList();
            }
        }

        protected void buildBuddyList()
        {
            // A successful reply without a buddylist element leaves the list empty.
            if (!xmlObjects.Keys.Contains("buddylist"))
                return;

            string buddylist = xmlObjects["buddylist"];
            buddyList = new BuddyList(buddylist);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
