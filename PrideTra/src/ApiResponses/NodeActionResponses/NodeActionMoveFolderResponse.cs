using System.Net;
using PrideTra.ApiResponses.SuccessBaseResponses;

namespace PrideTra.ApiResponses.NodeActionResponses
{
    /// <summary>
    /// The response to a move folder request. The response can be
    /// successful or unsuccessful.
    /// </summary>
    public class NodeActionMoveFolderResponse : SimpleSuccessBaseResponse
    {
        /// <summary>
        /// Tag shared with NodeActionMoveFolderRequest.
        /// </summary>
        public const string ApiTag = "NodeActionMoveFolder";

        public NodeActionMoveFolderResponse(HttpWebResponse response)
            : base(response)
        {}


        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
