/*
 * Builds the request that asks the server to add a buddy, sending action "add" with the given
 * username and nickname, and turns the reply into a BuddyListAddBuddyResponse that carries the
 * same tag as this request.
 */
using PrideTra.ApiResponses.BuddyListResponses;
namespace PrideTra.ApiRequests.BuddyListRequests
{
    public class BuddyListAddBuddyRequest : BuddyListBaseRequest
    {
        public const string ApiTag = "BuddyListAddBuddy";

        public BuddyListAddBuddyRequest(string username, string nickname, System.ComponentModel.RunWorkerCompletedEventHandler callbackFunction)
         : base(callbackFunction)
        {
            // The body indexes args directly, so AddArgumentKeys must already have registered
            // these three keys; each list gets exactly one value.
            args["action"].Add("add");
            args["name"].Add(username);
            args["nick"].Add(nickname);
        }

        protected override void AddArgumentKeys()
        {
            args.Add("action", new System.Collections.Generic.List<string>());
            args.Add("name", new System.Collections.Generic.List<string>());
            args.Add("nick", new System.Collections.Generic.List<string>());
        }

        protected override PrideTra.ApiResponses.ApiBaseResponse GetApiResponse(System.Net.HttpWebResponse response)
        {
            return new BuddyListAddBuddyResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
