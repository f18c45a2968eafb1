using PrideTra.ApiResponses.SuccessBaseResponses;
using System.Net;
namespace PrideTra.ApiResponses.NodeActionResponses
{
    /// <summary>
    /// Reply to a link delete; only the success flag from the base class is meaningful.
    /// </summary>
    public class NodeActionDeleteLinkResponse : SimpleSuccessBaseResponse
    {
        public const string ApiTag = "NodeActionDeleteLink";

        public NodeActionDeleteLinkResponse(System.Net.HttpWebResponse response) : base(response)
        {
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
