/*
 * Requests recommended bookmarks from RecommenderServlet without arguments and hands the reply to
 * GetRecommendedBookmarksResponse.
 */
using PrideTra.ApiResponses;
using System.Net;
namespace PrideTra.ApiRequests
{
    public class GetRecommendedBookmarksRequest : ApiBaseRequest
    {
        public const string ApiTag = "GetRecommendedBookmarks";
        /// <summary>
        /// GetServletName returns this value, while GetApiTag returns the separate ApiTag value.
        /// </summary>
        public const string ServletName = "RecommenderServlet";

        public GetRecommendedBookmarksRequest(System.ComponentModel.RunWorkerCompletedEventHandler callbackFunction) : base(callbackFunction) { }

        /// <summary>
        /// No keys are registered, so the request has no arguments.
        /// </summary>
        protected override void AddArgumentKeys() { }

        public override string GetServletName()
        {
            return ServletName;
        }

        protected override PrideTra.ApiResponses.ApiBaseResponse GetApiResponse(System.Net.HttpWebResponse response)
        {
            return new GetRecommendedBookmarksResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
