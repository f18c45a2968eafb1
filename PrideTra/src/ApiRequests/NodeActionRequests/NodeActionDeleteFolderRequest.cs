using System.ComponentModel;
using System.Net;
using System.Collections.Generic;
using PrideTra.ApiResponses;
using PrideTra.ApiResponses.NodeActionResponses;

namespace PrideTra.ApiRequests.NodeActionRequests
{
    /// <summary>
    /// A node action request with an args Dictionary with 2 parameters:
    /// 1. name=action        (always have a value of 'deleteFolder')
    /// 2. name=folderID      (ID of folder to be deleted)
    /// </summary>
    public class NodeActionDeleteFolderRequest : NodeActionBaseRequest
    {
        /// <summary>
        /// Tag shared with NodeActionDeleteFolderResponse.
        /// </summary>
        public const string ApiTag = "NodeActionDeleteFolder";

        

        /// <summary>
        /// Sends only the folder ID; what happens to the folder's contents is left to the server.
        /// </summary>
        public NodeActionDeleteFolderRequest(string folderID, RunWorkerCompletedEventHandler callbackFunction)
            : base(callbackFunction)
        {
            args["action"].Add("deleteFolder");
            args["folderID"].Add(folderID);
        }

        /// <summary>
        /// Keys must match the constructor's indexers exactly.
        /// </summary>
        protected override void AddArgumentKeys()
        {
            args.Add("action", new List<string>());
            args.Add("folderID", new List<string>());
        }

        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response)
        {
            return new NodeActionDeleteFolderResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
