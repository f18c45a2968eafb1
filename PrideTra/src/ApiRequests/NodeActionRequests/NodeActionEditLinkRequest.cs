/*
 * Sends an edit of one link to the NodeAction servlet. The constructor writes action=editLink and
 * seven link fields into keys that AddArgumentKeys has already registered, and replies are parsed
 * as a NodeActionEditLinkResponse.
 */
using System.ComponentModel;
using System.Net;
using PrideTra.ApiResponses;
using PrideTra.ApiResponses.NodeActionResponses;


namespace PrideTra.ApiRequests.NodeActionRequests {
    /// <summary>
    /// Builds an editLink NodeAction. Every field is added. Blank fields are left out of the query
    /// string, so the server cannot receive an empty value to clear a field.
    /// </summary>
    public class NodeActionEditLinkRequest : NodeActionBaseRequest {
        public new const string ApiTag = "NodeActionEditLink";

        /// <summary>
        /// Values are stored raw and percent-encoded only by BuildRequestString, so a linkURL of
        /// a/b?c=1 goes out as a%2fb%3fc%3d1.
        /// </summary>
        public NodeActionEditLinkRequest( string linkID, string linkName, string linkURL, string linkPermission, string linkDescription, string labelNames, string toolbarPosition, RunWorkerCompletedEventHandler callbackFunction ) : base(callbackFunction) {
            args["action"].Add("editLink");

            args["linkID"].Add(linkID);
            args["linkName"].Add(linkName);
            args["linkURL"].Add(linkURL);
            args["linkPermission"].Add(linkPermission);
            args["linkDescription"].Add(linkDescription);
            args["labelNames"].Add(labelNames);
            args["toolbarPosition"].Add(toolbarPosition);
        }

        /// <summary>
        /// Every key must exist before the constructor body runs, because args[key] throws
        /// KeyNotFoundException for a missing key. The base constructor calls this method first,
        /// and it does not chain to the NodeActionBaseRequest version.
        /// </summary>
        protected override void AddArgumentKeys() {
            args.Add("action", new System.Collections.Generic.List<string>());
            args.Add("linkID", new System.Collections.Generic.List<string>());
            args.Add("linkName", new System.Collections.Generic.List<string>());
            args.Add("linkURL", new System.Collections.Generic.List<string>());
            args.Add("linkPermission", new System.Collections.Generic.List<string>());
            args.Add("linkDescription", new System.Collections.Generic.List<string>());
            args.Add("labelNames", new System.Collections.Generic.List<string>());
            args.Add("toolbarPosition", new System.Collections.Generic.List<string>());
        }

        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response) {
            return new NodeActionEditLinkResponse(response);
        }

        public override string GetApiTag() {
            return ApiTag;
        }
    }
}
