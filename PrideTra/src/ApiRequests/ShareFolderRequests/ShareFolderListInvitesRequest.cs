/*
 * Lists pending shared-folder invitations by sending action "listinvites" to the ShareFolder
 * servlet and parsing the reply as a ShareFolderListInvitesResponse.
 */
using PrideTra.ApiResponses.ShareFolderResponses;
namespace PrideTra.ApiRequests.ShareFolderRequests
{
    public class ShareFolderListInvitesRequest : ShareFolderBaseRequest
    {
        public const string ApiTag = "ShareFolderListInvites";

        public ShareFolderListInvitesRequest(System.ComponentModel.RunWorkerCompletedEventHandler callbackFunction) : base(callbackFunction)
        {
            // Relies on ShareFolderBaseRequest.AddArgumentKeys for the "action" key, since this
            // class adds no keys of its own.
            args["action"].Add("listinvites");
        }

        protected override PrideTra.ApiResponses.ApiBaseResponse GetApiResponse(System.Net.HttpWebResponse response)
        {
            return new ShareFolderListInvitesResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
