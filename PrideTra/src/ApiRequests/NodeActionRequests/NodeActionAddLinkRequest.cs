using System.ComponentModel;
using System.Net;
using System.Collections.Generic;
using PrideTra.ApiResponses;
using PrideTra.ApiResponses.NodeActionResponses;

namespace PrideTra.ApiRequests.NodeActionRequests
{
    /// <summary>
    /// A node action request with an args Dictionary with 8 parameters:
    /// 1. name=action        (always have a value of 'addLink')
    /// 2. name=parentFolderID (parent bookmarks folder-link's ID will go here)
    /// 3. name=linkName      (title of link attribute)
    /// 4. name=linkURL       (href of link attribute)
    /// 5. name=linkPermission   (permission of the link)
    /// 6. name=linkDescription  (description of the link)
    /// 7. name=labelNames       (labels of the link)
    /// 8. name=toolbarPosition  (toolbar position of the link)
    /// </summary>
    public class NodeActionAddLinkRequest : NodeActionBaseRequest
    {
        /// <summary>
        /// Tag shared with NodeActionAddLinkResponse.
        /// </summary>
        public const string ApiTag = "NodeActionAddLink";

        /// <summary>
        /// Every value is a string, including toolbarPosition and labelNames, and is sent as given.
        /// </summary>
        public NodeActionAddLinkRequest(string parentFolderID, string linkName, string linkURL,
            string linkPermission, string linkDescription, string labelNames, string toolbarPosition,
            RunWorkerCompletedEventHandler callbackFunction)
            : base(callbackFunction)
        {
            args["action"].Add("addLink");
            args["parentFolderID"].Add(parentFolderID);
            args["linkName"].Add(linkName);
            args["linkURL"].Add(linkURL);
            args["linkPermission"].Add(linkPermission);
            args["linkDescription"].Add(linkDescription);
            // All labels travel as one value; how they are separated is up to the caller.
            args["labelNames"].Add(labelNames);
            args["toolbarPosition"].Add(toolbarPosition);
        }

        /// <summary>
        /// All eight keys must exist before the constructor's indexers run.
        /// </summary>
        protected override void AddArgumentKeys()
        {
            args.Add("action", new List<string>());
            args.Add("parentFolderID", new List<string>());
            args.Add("linkName", new List<string>());
            args.Add("linkURL", new List<string>());
            args.Add("linkPermission", new List<string>());
            args.Add("linkDescription", new List<string>());
            args.Add("labelNames", new List<string>());
            args.Add("toolbarPosition", new List<string>());
        }

        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response)
        {
            return new NodeActionAddLinkResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
