/*
 * Builds the edit-buddy request: it sends action "edit" with the username and the new nickname,
 * and parses the reply as a BuddyListEditBuddyResponse with a matching tag.
 */
using PrideTra.ApiResponses.BuddyListResponses;
namespace PrideTra.ApiRequests.BuddyListRequests
{
    public class BuddyListEditBuddyRequest : BuddyListBaseRequest
    {
        public const string ApiTag = "BuddyListEditBuddy";

        public BuddyListEditBuddyRequest(string username, string nickname, System.ComponentModel.RunWorkerCompletedEventHandler callbackFunction) : base(callbackFunction)
        {
            args["action"].Add("edit");
            args["name"].Add(username);
            args["nick"].Add(nickname);
        }

        /// <summary>
        /// This override replaces any inherited key setup, so "action" is registered here alongside
        /// name and nick, and the constructor then writes one value into each.
        /// </summary>
        protected override void AddArgumentKeys()
        {
            args.Add("action", new System.Collections.Generic.List<string>());
            args.Add("name", new System.Collections.Generic.List<string>());
            args.Add("nick", new System.Collections.Generic.List<string>());
        }

        protected override PrideTra.ApiResponses.ApiBaseResponse GetApiResponse(System.Net.HttpWebResponse response)
        {
            return new BuddyListEditBuddyResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
