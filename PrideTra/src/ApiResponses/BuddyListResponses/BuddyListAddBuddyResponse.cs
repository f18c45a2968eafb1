/*
 * Result of adding a buddy; it inherits everything from SimpleSuccessBaseResponse except
 * GetApiTag, which returns BuddyListAddBuddy.
 */
using PrideTra.ApiResponses.SuccessBaseResponses;
using System.Net;
namespace PrideTra.ApiResponses.BuddyListResponses
{
    public class BuddyListAddBuddyResponse : SimpleSuccessBaseResponse
    {
        public const string ApiTag = "BuddyListAddBuddy";

        public BuddyListAddBuddyResponse(System.Net.HttpWebResponse response) : base(response)
        {
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
