/*
 * Builds a list of Bookmark objects from XML, one per child of the document's first top-level
 * node, and prints them as a numbered list.
 */
using System.Collections.Generic;
using System.Xml;

namespace PrideTra

{
public class BookmarkList : List<Bookmark>
    {
        public BookmarkList(string xml)
        {
            XmlDocument doc = new XmlDocument();

            doc.LoadXml(xml);
            if (doc.HasChildNodes)
            {
                // The first top-level node is taken as the container, so the XML is expected to
                // start with the root element.
                XmlNodeList topLevelNodes = doc.ChildNodes[0].ChildNodes;
                foreach (XmlNode node in topLevelNodes)
                {
                    this.Add(new Bookmark(node.OuterXml));
                }
            }
        }

        public BookmarkList()
        { }

        public override string ToString()
        {
            string returnString = "BookmarkList:\n";

            for (int i = 0; i < this.Count; i++)
            {
                // Numbering starts at 0: two bookmarks print as "0. ..." and "1. ...", each
                // followed by a blank line.
                returnString += (i + ". " + this[i].ToString() + "\n\n");
            }

            return returnString;
        }

    }
}
