/*
 * Parses a recently-added-bookmarks reply: when the reply succeeded, each child of the first node
 * in the "bookmarklist" XML becomes one RecentlyAddedBookmark, kept in document order.
 */
using PrideTra.ApiResponses.SuccessBaseResponses;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml;
namespace PrideTra.ApiResponses
{
    public class GetRecentlyAddedBookmarksResponse : SimpleSuccessAsLoggedInBaseResponse
    {
        public const string ApiTag = "GetRecentlyAddedBookmarks";
        public List<RecentlyAddedBookmark> recentlyAddedBookmarks = new List<RecentlyAddedBookmark>();

        public GetRecentlyAddedBookmarksResponse(System.Net.HttpWebResponse response) : base(response)
        {
            if (wasSuccessful)
            {
                BuildRecentlyAddedBookmarks();
            }
        }

        protected void BuildRecentlyAddedBookmarks()
        {
            // A missing "bookmarklist" entry leaves the list empty, never null.
            if (!Enumerable.Contains(xmlObjects.Keys, "bookmarklist"))
            {
                return;
            }
            string bookmarks = xmlObjects["bookmarklist"];
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(bookmarks);
            if (doc.HasChildNodes)
            {
                // No count limit applies: three child elements give three entries, an empty root
                // gives an empty list, and malformed XML throws from LoadXml above.
                XmlNodeList xmlNodeList = doc.ChildNodes[0].ChildNodes;
                foreach (XmlNode node in xmlNodeList)
                {
                    this.recentlyAddedBookmarks.Add(new RecentlyAddedBookmark(node.OuterXml));
                }
            }
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
