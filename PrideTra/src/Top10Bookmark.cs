using System.Xml;

namespace PrideTra {
    /// <summary>
    /// A bookmark from the top-ten list. It has no id, title or labels, and its toolbar position
    /// and parent are forced to 0.
    /// </summary>
    public class Top10Bookmark : Bookmark {
        public string encodedUrl = "";
        public int hitCount;
        public int hitCountToSortBy;
        public int rank;
        public int numberOfUsers;
        public int percentage;

        public Top10Bookmark() {
            OverrideUnnecessaryMembers();
        }

        public Top10Bookmark( string xml ) {
            //<BOOKMARK>
            //    <URL>http://www.google.com/</URL>
            //    <ENCODEDURL>http%3A%2F%2Fwww.google.com%2F</ENCODEDURL>
            //    <HITCOUNT>5</HITCOUNT>
            //    <HITCOUNTTOSORTBY>5</HITCOUNTTOSORTBY>
            //    <RANK>1</RANK>
            //    <NUMBEROFUSERS>2</NUMBEROFUSERS>
            //    <PERCENTAGE>71</PERCENTAGE>
            //  </BOOKMARK>

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);
            // Expects exactly the seven children of the sample layout above, read by position.
            // Any other count leaves the fields at their defaults.
            if( xmlDoc.HasChildNodes && xmlDoc.ChildNodes.Count == 1 && xmlDoc.ChildNodes[0].ChildNodes.Count == 7 ) {
                XmlNodeList mainNodeList = xmlDoc.ChildNodes[0].ChildNodes;

                XmlNode urlNode = mainNodeList[0];
                XmlNode encodedUrlNode = mainNodeList[1];
                XmlNode hitCountNode = mainNodeList[2];
                XmlNode hitCountToSortByNode = mainNodeList[3];
                XmlNode rankNode = mainNodeList[4];
                XmlNode numberOfUsersNode = mainNodeList[5];
                XmlNode percentageNode = mainNodeList[6];

                url = urlNode.InnerText;
                encodedUrl = encodedUrlNode.InnerText;
                hitCount = int.Parse( hitCountNode.InnerText );
                hitCountToSortBy = int.Parse( hitCountToSortByNode.InnerText );
                rank = int.Parse( rankNode.InnerText );
                numberOfUsers = int.Parse( numberOfUsersNode.InnerText );
                percentage = int.Parse( percentageNode.InnerText );
            }

            OverrideUnnecessaryMembers();
        }

        private void OverrideUnnecessaryMembers() {
            //toolbarPosition needs to be greater than -1 to work in the event handlers, so we set it to 0
            //If the user clicks on a gettop10Links bookmark, trying to move it to the toolbar, nothing bad will happen,
            //  it will just be directed to the root folder and not the toolbar because the root folder is searched first.
            toolbarPosition = 0;

            linkFolderParentId = 0;
        }

        /// <summary>
        /// The fields are joined with no separators.
        /// </summary>
        public override string ToString() {
            string str = "Top10Bookmark:\n";
            
            str += "url=" + url;
            str += "encodedUrl=" + encodedUrl;
            str += "hitCount=" + hitCount.ToString();
            str += "hitCountToSortBy=" + hitCountToSortBy.ToString();
            str += "rank=" + rank.ToString();
            str += "numberOfUsers=" + numberOfUsers.ToString();
            str += "percentage=" + percentage.ToString();

            return str;
        }


        /// <summary>
        /// The base text is trimmed, so a newline is put back before the hit count. Percentage has
        /// no trailing newline.
        /// </summary>
        public override string TooltipText {
            get {
                string tooltipText = base.TooltipText + "\n";

                tooltipText += "Hit Count: " + hitCount + "\n";
                tooltipText += "Rank: " + rank + "\n";
                tooltipText += "Number of Users: " + numberOfUsers + "\n";
                tooltipText += "Percentage: " + percentage;

                return tooltipText;
            }
        }

    }
}
