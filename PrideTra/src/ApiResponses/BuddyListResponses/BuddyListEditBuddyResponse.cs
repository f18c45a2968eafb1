/*
 * Result of editing a buddy; it inherits everything from SimpleSuccessBaseResponse except
 * GetApiTag, which returns BuddyListEditBuddy.
 */
using PrideTra.ApiResponses.SuccessBaseResponses;
using System.Net;
namespace PrideTra.ApiResponses.BuddyListResponses
{
    public class BuddyListEditBuddyResponse : SimpleSuccessBaseResponse
    {
        public const string ApiTag = "BuddyListEditBuddy";

        public BuddyListEditBuddyResponse(System.Net.HttpWebResponse response) : base(response)
        {
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
