/*
 * Builds an "editFolder" node action that sends a folder's ID, its new name and its toolbar
 * position, all as strings, and turns the reply into a NodeActionEditFolderResponse.
 */
using PrideTra.ApiResponses.NodeActionResponses;
namespace PrideTra.ApiRequests.NodeActionRequests
{
    public class NodeActionEditFolderRequest : NodeActionBaseRequest
    {
        public const string ApiTag = "NodeActionEditFolder";

        public NodeActionEditFolderRequest(string folderID, string folderName, string toolbarPosition,
         System.ComponentModel.RunWorkerCompletedEventHandler callbackFunction) : base(callbackFunction)
        {
            // Values go in exactly as given, with no parsing or checks, so an empty string is sent
            // as is.
            args["action"].Add("editFolder");
            args["folderID"].Add(folderID);
            args["folderName"].Add(folderName);
            args["toolbarPosition"].Add(toolbarPosition);
        }

        /// <summary>
        /// Overriding replaces any inherited key setup, so "action" is listed here next to the
        /// three folder keys the constructor fills.
        /// </summary>
        protected override void AddArgumentKeys()
        {
            args.Add("action", new System.Collections.Generic.List<string>());
            args.Add("folderID", new System.Collections.Generic.List<string>());
            args.Add("folderName", new System.Collections.Generic.List<string>());
            args.Add("toolbarPosition", new System.Collections.Generic.List<string>());
        }

        protected override PrideTra.ApiResponses.ApiBaseResponse GetApiResponse(System.Net.HttpWebResponse response)
        {
            return new NodeActionEditFolderResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
