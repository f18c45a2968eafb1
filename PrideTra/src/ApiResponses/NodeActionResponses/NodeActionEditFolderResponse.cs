using PrideTra.ApiResponses.SuccessBaseResponses;
using System.Net;

namespace PrideTra.ApiResponses.NodeActionResponses
{
    public class NodeActionEditFolderResponse : SimpleSuccessBaseResponse
    {
        /// <summary>
        /// Tag reported by GetApiTag to identify a folder-edit reply.
        /// </summary>
        public const string ApiTag = "NodeActionEditFolder";

        /// <summary>
        /// The base reads the success result; this class adds nothing but its tag.
        /// </summary>
        public NodeActionEditFolderResponse(HttpWebResponse response) : base(response) { }

        /// <summary>
        /// Gets the specific ApiTag that this Response class represents
        /// </summary>
        /// <returns>the Request's ApiTag, via a const string defined in this class</returns>
        public override string GetApiTag() { return ApiTag; }
    }
}
