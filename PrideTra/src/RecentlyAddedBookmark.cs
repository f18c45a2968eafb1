/*
 * A Bookmark read from a recently added entry, adding its creation date, encoded link and name.
 * The XML constructor reads fields by position, and both constructors zero the toolbar position
 * and parent folder ID.
 */
using System.Xml;

namespace PrideTra
{
    public class RecentlyAddedBookmark : Bookmark
    {
        public string date = "";
        public string encodedLink = "";
        public string name = "";

        public RecentlyAddedBookmark()
         : base()
        {
            OverrideUnnecessaryMembers();
        }

        public RecentlyAddedBookmark(string xml)
        {
            XmlDocument doc = new XmlDocument();
            
            doc.LoadXml(xml);
            // Only one top-level element with exactly six children is accepted; any other shape
            // sets none of the fields read here.
            if(doc.HasChildNodes && doc.ChildNodes.Count == 1 && doc.ChildNodes[0].ChildNodes.Count == 6)
            {
                XmlNodeList topLevelNodes = doc.ChildNodes[0].ChildNodes;

                // Children are taken by position, not by element name, so reordered children would
                // fill the wrong fields.
                XmlNode tag = topLevelNodes[0];
                XmlNode tagTitle = topLevelNodes[1];
                XmlNode tagURL = topLevelNodes[2];
                XmlNode tagCreatedDate = topLevelNodes[3];
                XmlNode tagEncodedLink = topLevelNodes[4];
                XmlNode tagName = topLevelNodes[5];
                
                title = tagTitle.InnerText;
                url = tagURL.InnerText;
                date = tagCreatedDate.InnerText;
                encodedLink = tagEncodedLink.InnerText;
                name = tagName.InnerText;
            }
            OverrideUnnecessaryMembers();
        }

        private void OverrideUnnecessaryMembers()
        {
            toolbarPosition = 0;
            linkFolderParentId = 0;
        }

        public override string ToString()
        {
            string returnString = "RecentlyAddedBookmark:\n";
            // Parts are joined with no separator, for example "title=Aurl=B".
            returnString += "title=" + title;
            returnString += "url=" + url;
            returnString += "date=" + date;
            returnString += "encodedLink=" + encodedLink;
            returnString += "name=" + name;
            return returnString;
        }

        public override string TooltipText
        {
            get
            {
                string returnString = base.TooltipText + "\n";

                // date starts as "", so an entry without a date still adds "Date Added: " with an
                // empty value.
                if (date != null)
                {
                    returnString += "Date Added: " + date + "\n";
                }
                return returnString;
            }
        }
    }
}
