using System;
using System.Net;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using PrideTra.ApiResponses.SuccessBaseResponses;

namespace PrideTra.ApiResponses {
    /// <summary>
    /// Uses the loggedinas check for success. recommendedBookmarks starts empty, and nothing shown
    /// here fills it.
    /// </summary>
    public class GetRecommendedBookmarksResponse : SimpleSuccessAsLoggedInBaseResponse {
        public new const string ApiTag = "GetRecommendedBookmarks";

        public List<Top10Bookmark> recommendedBookmarks = new List<Top10Bookmark>();

        public GetRecommendedBookmarksResponse(HttpWebResponse response) : base(response) {
        }


        /// <summary>
        /// Has no effect if the bookmarklist element is missing.
        /// </summary>
        protected void BuildRecommendedBookmarks() {
            if( !xmlObjects.Keys.Contains("bookmarklist") ) { return; }

            string bookmarkListStr = xmlObjects["bookmarklist"];
            XmlDocument bookmarkListXml = new XmlDocument();
            bookmarkListXml.LoadXml(bookmarkListStr);

            if( bookmarkListXml.HasChildNodes ) {
                XmlNodeList mainNodeList = bookmarkListXml.ChildNodes[0].ChildNodes;

                foreach( XmlNode node in mainNodeList ) {
                }
            }

        }


        public override string GetApiTag() {
            return ApiTag;
        }
    }
}
