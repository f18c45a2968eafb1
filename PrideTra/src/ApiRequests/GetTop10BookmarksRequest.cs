/*
 * Requests the "Top10Bookmarked" servlet with no arguments of its own and wraps the reply in a
 * GetTop10BookmarksResponse, which the caller gets as e.Result or as a return value.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Net;
using PrideTra.ApiResponses;


namespace PrideTra.ApiRequests {
    public class GetTop10BookmarksRequest : ApiBaseRequest {
        public new const string ApiTag = "GetTop10Bookmarks";
        public new const string ServletName = "Top10Bookmarked";

        public GetTop10BookmarksRequest(RunWorkerCompletedEventHandler callbackFunction) : base(callbackFunction) {
        }

        /// <summary>
        /// Adds no keys, so the query string carries only agent=ext.
        /// </summary>
        protected override void AddArgumentKeys() {
        }

        public override string GetServletName() {
            return ServletName;
        }

        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response) {
            return new GetTop10BookmarksResponse(response);
        }

        public override string GetApiTag() {
            return ApiTag;
        }
    }
}
