/*
 * Parses a random-bookmark reply: once the base constructor has run, a successful response has its
 * "bookmarklist" XML fragment turned into a single RandomBookmark.
 */
using PrideTra.ApiResponses.SuccessBaseResponses;
using System.Linq;
using System.Net;
using System.Xml;
namespace PrideTra.ApiResponses
{
    public class GetRandomBookmarkResponse : SimpleSuccessAsLoggedInBaseResponse
    {
        public const string ApiTag = "GetRandomBookmark";
        public RandomBookmark randomBookmark = new RandomBookmark();

        public GetRandomBookmarkResponse(System.Net.HttpWebResponse response) : base(response)
        {
            if (wasSuccessful)
            {
                BuildRandomBookmark();
            }
        }

        /// <summary>
        /// Builds exactly one RandomBookmark.
        /// </summary>
        protected void BuildRandomBookmark()
        {
            // With no "bookmarklist" entry, the field keeps its default empty RandomBookmark
            // rather than becoming null.
            if (!Enumerable.Contains(xmlObjects.Keys, "bookmarklist"))
            {
                return;
            }
            string bookmarks = xmlObjects["bookmarklist"];
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(bookmarks);
            // The first top-level node must have exactly one child, so zero or two or more
            // children leave the default in place; malformed XML makes LoadXml throw out of the
            // constructor.
            if (doc.HasChildNodes && doc.ChildNodes[0].ChildNodes.Count == 1)
            {
                XmlNodeList xmlNodeList = doc.ChildNodes[0].ChildNodes;
                this.randomBookmark = new RandomBookmark(xmlNodeList[0].OuterXml);
            }
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
