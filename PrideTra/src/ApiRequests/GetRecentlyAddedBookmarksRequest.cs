using System.ComponentModel;
using System.Net;
using PrideTra.ApiResponses;

namespace PrideTra.ApiRequests
{
    /// <summary>
    /// A request to the MostRecentlyAdded servlet for the most recently added bookmarks
    /// </summary>
    public class GetRecentlyAddedBookmarksRequest : ApiBaseRequest
    {
        /// <summary>
        /// Tag returned by GetApiTag; it identifies this request type to the shared request
        /// machinery.
        /// </summary>
        public const string ApiTag = "GetRecentlyAddedBookmarks";

        public const string ServletName = "MostRecentlyAdded";


        /// <summary>
        /// Adds no arguments of its own: AddArgumentKeys declares none.
        /// </summary>
        public GetRecentlyAddedBookmarksRequest(RunWorkerCompletedEventHandler callbackFunction)
            : base(callbackFunction)
        {
            
        }

        protected override void AddArgumentKeys()
        {
            
        }

        /// <summary>
        /// This request goes to its own servlet rather than one shared by a request family.
        /// </summary>
        public override string GetServletName()
        {
            return ServletName;
        }

        /// <summary>
        /// Wraps the raw HTTP reply; the response type decides success and parses the bookmarks.
        /// </summary>
        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response)
        {
            return new GetRecentlyAddedBookmarksResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }


    }
}
