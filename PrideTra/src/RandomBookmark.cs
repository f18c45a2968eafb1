/*
 * Holds one random bookmark parsed from an XML element whose Title, URL, EncodedLink and
 * EncodedName children fill the four fields; any other child is ignored.
 */
using System.Xml;
namespace PrideTra
{
    public class RandomBookmark
    {
        public string title = "";
        public string url = "";
        public string encodedUrl = "";
        public string encodedName = "";

        public RandomBookmark() { }

        public RandomBookmark(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // Needs exactly one top-level node, and child names match case-sensitively, so a child
            // named url or title is skipped and its field stays empty.
            if (doc.HasChildNodes && doc.ChildNodes.Count == 1)
            {
                XmlNodeList nodes = doc.ChildNodes[0].ChildNodes;
                foreach (XmlNode node in nodes)
                {
                    if (node.Name == "Title")
                    {
                        this.title = node.InnerText;
                    }
                    else if (node.Name == "URL")
                    {
                        this.url = node.InnerText;
                    }
                    else if (node.Name == "EncodedLink")
                    {
                        this.encodedUrl = node.InnerText;
                    }
                    else if (node.Name == "EncodedName")
                    {
                        this.encodedName = node.InnerText;
                    }
                }
            }
        }

        public override string ToString()
        {
            // Each field follows the previous one with no separator or newline, so title x and url
            // y come out as title=xurl=y.
            string contents = "RecentlyAddedBookmark:\n";
            contents = contents + "title=" + title;
            contents = contents + "url=" + url;
            contents = contents + "encodedUrl=" + encodedUrl;
            contents = contents + "encodedName=" + encodedName;
            return contents;
        }
    }
}
