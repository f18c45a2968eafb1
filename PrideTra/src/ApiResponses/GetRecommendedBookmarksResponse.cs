/*
 * Turns the children of a reply's bookmarklist element into Top10Bookmark objects, each parsed by
 * position from its own outer XML, after the base constructor has decided success.
 */
using System;
using System.Net;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using PrideTra.ApiResponses.SuccessBaseResponses;

namespace PrideTra.ApiResponses {
    /// <summary>
    /// Uses the loggedinas check for success. On success recommendedBookmarks holds one entry per
    /// child of the "bookmarklist" element, in server order.
    /// </summary>
    public class GetRecommendedBookmarksResponse : SimpleSuccessAsLoggedInBaseResponse {
        public new const string ApiTag = "GetRecommendedBookmarks";

        public List<Top10Bookmark> recommendedBookmarks = new List<Top10Bookmark>();

        public GetRecommendedBookmarksResponse(HttpWebResponse response) : base(response) {
            if( wasSuccessful ) {
                BuildRecommendedBookmarks();
            }
        }


        /// <summary>
        /// The stored string is the element's own outer XML, so ChildNodes[0] is the bookmarklist
        /// element and its children are the entries. A child without exactly seven sub-elements
        /// still yields an entry with default fields, while non-numeric count text throws out of
        /// the constructor.
        /// </summary>
        protected void BuildRecommendedBookmarks() {
            if( !xmlObjects.Keys.Contains("bookmarklist") ) { return; }

            string bookmarkListStr = xmlObjects["bookmarklist"];
            XmlDocument bookmarkListXml = new XmlDocument();
            bookmarkListXml.LoadXml(bookmarkListStr);

            if( bookmarkListXml.HasChildNodes ) {
                XmlNodeList mainNodeList = bookmarkListXml.ChildNodes[0].ChildNodes;

                foreach( XmlNode node in mainNodeList ) {
                    recommendedBookmarks.Add(new Top10Bookmark(node.OuterXml));
                }
            }

        }


        public override string GetApiTag() {
            return ApiTag;
        }
    }
}
