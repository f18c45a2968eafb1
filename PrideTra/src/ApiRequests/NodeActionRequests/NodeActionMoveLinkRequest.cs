/*
 * Builds a "moveLink" node action asking the server to move the link with linkID into the folder
 * destFolderID, and parses the reply as a NodeActionMoveLinkResponse.
 */
using PrideTra.ApiResponses.NodeActionResponses;
using System.Net;
namespace PrideTra.ApiRequests.NodeActionRequests
{
    public class NodeActionMoveLinkRequest : NodeActionBaseRequest
    {
        public const string ApiTag = "NodeActionMoveLink";

        public NodeActionMoveLinkRequest(string linkID, string destFolderID, System.ComponentModel.RunWorkerCompletedEventHandler callbackFunction) : base(callbackFunction)
        {
            args["action"].Add("moveLink");
            args["linkID"].Add(linkID);
            args["destFolderID"].Add(destFolderID);
        }

        /// <summary>
        /// All three keys, "action" included, must be registered here because the constructor
        /// indexes each one as soon as the base constructor returns.
        /// </summary>
        protected override void AddArgumentKeys()
        {
            args.Add("action", new System.Collections.Generic.List<string>());
            args.Add("linkID", new System.Collections.Generic.List<string>());
            args.Add("destFolderID", new System.Collections.Generic.List<string>());
        }

        protected override PrideTra.ApiResponses.ApiBaseResponse GetApiResponse(System.Net.HttpWebResponse response)
        {
            // The request and this response type share the tag NodeActionMoveLink.
            return new NodeActionMoveLinkResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
