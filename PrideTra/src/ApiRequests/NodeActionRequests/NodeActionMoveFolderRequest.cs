using System.ComponentModel;
using System.Net;
using System.Collections.Generic;
using PrideTra.ApiResponses;
using PrideTra.ApiResponses.NodeActionResponses;

namespace PrideTra.ApiRequests.NodeActionRequests
{
    /// <summary>
    /// A node action request with an args Dictionary with 3 parameters:
    /// 1. name=action        (always have a value of 'moveFolder')
    /// 2. name=folderID      (ID of folder to be moved)
    /// 3. name=destFolderID  (destination parent folder)
    /// </summary>
    public class NodeActionMoveFolderRequest : NodeActionBaseRequest
    {
        /// <summary>
        /// Tag shared with NodeActionMoveFolderResponse.
        /// </summary>
        public const string ApiTag = "NodeActionMoveFolder";

        

        /// <summary>
        /// The IDs are passed through as given, with no check for empty or null values.
        /// </summary>
        public NodeActionMoveFolderRequest(string folderID, string destFolderID, RunWorkerCompletedEventHandler callbackFunction)
            : base(callbackFunction)
        {
            // AddArgumentKeys has already created these lists, so the indexers find their keys
            // here.
            args["action"].Add("moveFolder");
            args["folderID"].Add(folderID);
            args["destFolderID"].Add(destFolderID);
        }

        /// <summary>
        /// Every key used by the constructor must be added here, or the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        protected override void AddArgumentKeys()
        {
            args.Add("action", new List<string>());
            args.Add("folderID", new List<string>());
            args.Add("destFolderID", new List<string>());
        }

        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response)
        {
            return new NodeActionMoveFolderResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
