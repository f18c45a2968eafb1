using PrideTra.ApiResponses.SuccessBaseResponses;
using System.Net;
namespace PrideTra.ApiResponses.NodeActionResponses
{
    /// <summary>
    /// Reply to a folder delete; only the success flag from the base class is meaningful.
    /// </summary>
    public class NodeActionDeleteFolderResponse : SimpleSuccessBaseResponse
    {
        public const string ApiTag = "NodeActionDeleteFolder";

        public NodeActionDeleteFolderResponse(System.Net.HttpWebResponse response) : base(response)
        {
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
