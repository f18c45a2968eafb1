/*
 * Result of removing a buddy; it inherits everything from SimpleSuccessBaseResponse except
 * GetApiTag, which returns BuddyListRemoveBuddy.
 */
using PrideTra.ApiResponses.SuccessBaseResponses;
using System.Net;
namespace PrideTra.ApiResponses.BuddyListResponses
{
    public class BuddyListRemoveBuddyResponse : SimpleSuccessBaseResponse
    {
        public const string ApiTag = "BuddyListRemoveBuddy";

        public BuddyListRemoveBuddyResponse(System.Net.HttpWebResponse response) : base(response)
        {
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
