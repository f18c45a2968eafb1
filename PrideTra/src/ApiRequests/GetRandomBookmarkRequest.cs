/*
 * Fetches one random bookmark from the "Random" servlet with no arguments; the reply becomes a
 * GetRandomBookmarkResponse, which extracts the bookmark only when the reply succeeded.
 */
using PrideTra.ApiResponses;
using System.Net;
namespace PrideTra.ApiRequests
{
    public class GetRandomBookmarkRequest : ApiBaseRequest
    {
        public const string ApiTag = "GetRandomBookmark";
        /// <summary>
        /// The servlet name and the API tag differ here, and each getter returns its own constant.
        /// </summary>
        public const string ServletName = "Random";

        public GetRandomBookmarkRequest(System.ComponentModel.RunWorkerCompletedEventHandler callbackFunction) : base(callbackFunction) { }

        protected override void AddArgumentKeys() { }

        public override string GetServletName()
        {
            return ServletName;
        }

        protected override PrideTra.ApiResponses.ApiBaseResponse GetApiResponse(System.Net.HttpWebResponse response)
        {
            return new GetRandomBookmarkResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
