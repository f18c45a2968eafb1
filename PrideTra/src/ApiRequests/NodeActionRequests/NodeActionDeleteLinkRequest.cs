/*
 * Asks the NodeAction servlet to delete one link: the constructor stores action=deleteLink and the
 * given linkID, and the reply is parsed as a NodeActionDeleteLinkResponse.
 */
using System.ComponentModel;
using PrideTra.ApiResponses;
using System.Net;
using PrideTra.ApiResponses.NodeActionResponses;
using System.Windows.Forms;

namespace PrideTra.ApiRequests.NodeActionRequests {
    public class NodeActionDeleteLinkRequest : NodeActionBaseRequest {
        public new const string ApiTag = "NodeActionDeleteLink";

        public NodeActionDeleteLinkRequest(string linkID, RunWorkerCompletedEventHandler callbackFunction) : base(callbackFunction) {
            args["action"].Add("deleteLink");

            args["linkID"].Add(linkID);
        }


        /// <summary>
        /// Replaces the base key list, so "action" is added here too; a duplicate Add would throw
        /// ArgumentException.
        /// </summary>
        protected override void AddArgumentKeys() {
            args.Add("action", new System.Collections.Generic.List<string>());
            args.Add("linkID", new System.Collections.Generic.List<string>());
        }

        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response) {
            return new NodeActionDeleteLinkResponse(response);
        }

        public override string GetApiTag() {
            return ApiTag;
        }
    }
}
