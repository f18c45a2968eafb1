/*
 * Accepts a shared-folder invitation by sending action "accept" and the folder id to the
 * ShareFolder servlet named in the base class, and wraps the reply in a ShareFolderAcceptResponse.
 */
using PrideTra.ApiResponses.ShareFolderResponses;
namespace PrideTra.ApiRequests.ShareFolderRequests
{
    public class ShareFolderAcceptRequest : ShareFolderBaseRequest
    {
        public const string ApiTag = "ShareFolderAccept";

        public ShareFolderAcceptRequest(string folderId, System.ComponentModel.RunWorkerCompletedEventHandler callbackFunction)
         : base(callbackFunction)
        {
            args["action"].Add("accept");
            args["folderid"].Add(folderId);
        }

        /// <summary>
        /// This replaces ShareFolderBaseRequest.AddArgumentKeys rather than extending it, so
        /// "action" is added again here next to "folderid".
        /// </summary>
        protected override void AddArgumentKeys()
        {
            args.Add("action", new System.Collections.Generic.List<string>());
            args.Add("folderid", new System.Collections.Generic.List<string>());
        }

        protected override PrideTra.ApiResponses.ApiBaseResponse GetApiResponse(System.Net.HttpWebResponse response)
        {
            return new ShareFolderAcceptResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
