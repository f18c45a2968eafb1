/*
 * Requests the user's folders and links from the GetFoldersAndLinks servlet with no arguments, and
 * converts the HTTP reply into a GetFoldersAndLinksResponse.
 */
using PrideTra.ApiResponses;
using System.Net;
using System.Windows.Forms;
namespace PrideTra.ApiRequests
{
    public class GetFoldersAndLinksRequest : ApiBaseRequest
    {
        public const string ApiTag = "GetFoldersAndLinks";
        public const string ServletName = "GetFoldersAndLinks";

        public GetFoldersAndLinksRequest(System.ComponentModel.RunWorkerCompletedEventHandler callbackFunction) : base(callbackFunction) { }

        /// <summary>
        /// Registers no keys, so this request carries no arguments of its own.
        /// </summary>
        protected override void AddArgumentKeys() { }

        public override string GetServletName()
        {
            return ServletName;
        }

        protected override PrideTra.ApiResponses.ApiBaseResponse GetApiResponse(System.Net.HttpWebResponse response)
        {
            return new GetFoldersAndLinksResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
