/*
 * Parses a top-bookmarks reply: when the reply succeeded, each child of the first node in the
 * "bookmarklist" XML becomes a Top10Bookmark, kept in document order.
 */
using PrideTra.ApiResponses.SuccessBaseResponses;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml;
namespace PrideTra.ApiResponses
{
    public class GetTop10BookmarksResponse : SimpleSuccessAsLoggedInBaseResponse
    {
        public const string ApiTag = "GetTop10Bookmarks";
        /// <summary>
        /// Starts empty and stays empty on a failed reply or when "bookmarklist" is missing.
        /// </summary>
        public List<Top10Bookmark> topTenBookmarks = new List<Top10Bookmark>();

        public GetTop10BookmarksResponse(System.Net.HttpWebResponse response) : base(response)
        {
            if (wasSuccessful)
            {
                BuildTopTenBookmarks();
            }
        }

        protected void BuildTopTenBookmarks()
        {
            if (!Enumerable.Contains(xmlObjects.Keys, "bookmarklist"))
            {
                return; // nothing of interest here
            }
            string bookmarks = xmlObjects["bookmarklist"];
            XmlDocument doc = new XmlDocument();
            // Malformed XML makes LoadXml throw out of the constructor.
            doc.LoadXml(bookmarks);
            if (doc.HasChildNodes)
            {
                // Every child is added with no cap at ten, so twelve children in the XML yield
                // twelve entries.
                XmlNodeList xmlNodeList = doc.ChildNodes[0].ChildNodes;
                foreach (XmlNode node in xmlNodeList)
                {
                    this.topTenBookmarks.Add(new Top10Bookmark(node.OuterXml));
                }
            }
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
