/*
 * Asks the NodeAction servlet to add a folder. It sends action=addFolder with the parent folder
 * ID, folder name and toolbar position, and wraps the reply in a NodeActionAddFolderResponse.
 */
using System.Net;
using System.Windows.Forms;
using System.ComponentModel;
using PrideTra.ApiResponses;
using PrideTra.ApiResponses.NodeActionResponses;


namespace PrideTra.ApiRequests.NodeActionRequests {
    public class NodeActionAddFolderRequest : NodeActionBaseRequest {
        public new const string ApiTag = "NodeActionAddFolder";

        public NodeActionAddFolderRequest(string parentFolderID, string folderName, string toolbarPosition, RunWorkerCompletedEventHandler callbackFunction) : base(callbackFunction) {
            // Values are stored raw and encoded only when the URL is built, so a folder name of My
            // Links goes out as folderName=My%20Links.
            args["action"].Add("addFolder");

            args["parentFolderID"].Add(parentFolderID);
            args["folderName"].Add(folderName);
            args["toolbarPosition"].Add(toolbarPosition);
        }

        /// <summary>
        /// This replaces the base key list instead of extending it, so action must be added here;
        /// adding the same key twice would make Dictionary.Add throw.
        /// </summary>
        protected override void AddArgumentKeys() {
            args.Add("action", new System.Collections.Generic.List<string>());
            args.Add("parentFolderID", new System.Collections.Generic.List<string>());
            args.Add("folderName", new System.Collections.Generic.List<string>());
            args.Add("toolbarPosition", new System.Collections.Generic.List<string>());
        }

        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response) {
            return new NodeActionAddFolderResponse(response);
        }

        public override string GetApiTag() {
            return ApiTag;
        }
    }
}
