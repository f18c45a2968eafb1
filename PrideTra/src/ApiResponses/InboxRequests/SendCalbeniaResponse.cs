/*
 * Result of the SendCalbenia action; it adds only its tag to what it inherits unchanged from
 * SimpleSuccessBaseResponse.
 */
using PrideTra.ApiResponses.SuccessBaseResponses;
using System.Net;
namespace PrideTra.ApiResponses.InboxRequests
{
    public class SendCalbeniaResponse : SimpleSuccessBaseResponse
    {
        public const string ApiTag = "SendCalbenia";

        public SendCalbeniaResponse(System.Net.HttpWebResponse response) : base(response)
        {
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
