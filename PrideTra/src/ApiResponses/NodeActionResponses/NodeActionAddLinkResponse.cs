using System.Net;
using PrideTra.ApiResponses.SuccessBaseResponses;

namespace PrideTra.ApiResponses.NodeActionResponses
{
    /// <summary>
    /// The response to an add link request. The response can be
    /// successful or unsuccessful.
    /// </summary>
    public class NodeActionAddLinkResponse : SimpleSuccessBaseResponse
    {
        /// <summary>
        /// Tag shared with NodeActionAddLinkRequest. Success is decided by the base response.
        /// </summary>
        public const string ApiTag = "NodeActionAddLink";

        public NodeActionAddLinkResponse(HttpWebResponse response)
            : base(response)
        {}


        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
