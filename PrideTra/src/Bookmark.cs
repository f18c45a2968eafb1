/*
 * Holds one link and parses it from an XML element whose attributes and seven child elements are
 * read by position, not by name. The label child is parsed separately into labelList. ToString
 * gives a one-line-per-field dump, and the virtual TooltipText, which Top10Bookmark extends, shows
 * only the non-empty fields.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace PrideTra {
    public class Bookmark {
        public ulong id;
        public string permission = "";
        public string title = "";
        public string url = "";
        public string description = "";
        public List<string> labelList = new List<string>();
        /// <summary>
        /// Compared with Folder ids when GetFoldersAndLinksResponse builds its tree and inbox list.
        /// </summary>
        public ulong linkFolderParentId;
        public int toolbarPosition;

        /// <summary>
        /// Leaves the numbers at 0, the strings empty and labelList empty.
        /// </summary>
        public Bookmark() { }

        /// <summary>
        /// Any shape other than one root element with exactly seven children leaves every field at
        /// its default. The Parse calls throw to the caller on bad input: a parent id of -1 raises
        /// OverflowException for ulong, and non-numeric text raises FormatException.
        /// </summary>
        public Bookmark( string xml ) {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml( xml );

            if( xmlDoc.HasChildNodes && xmlDoc.ChildNodes.Count == 1 && xmlDoc.ChildNodes[0].ChildNodes.Count == 7 ) {
                XmlAttributeCollection attrNodes = xmlDoc.ChildNodes[0].Attributes;
                // id and permission are set only when there are exactly two attributes, taken as
                // id first and then permission; otherwise they keep 0 and empty.
                if( attrNodes.Count == 2 ) {
                    XmlAttribute idAttr = attrNodes[0];
                    XmlAttribute permissionAttr = attrNodes[1];

                    this.id = ulong.Parse( idAttr.Value );
                    this.permission = permissionAttr.Value;
                }

                XmlNodeList mainNodeList = xmlDoc.ChildNodes[0].ChildNodes;

                XmlNode titleNode = mainNodeList[0];
                XmlNode urlNode = mainNodeList[1];
                XmlNode descriptionNode = mainNodeList[2];
                XmlNode labelsNode = mainNodeList[3];
                XmlNode parentIdNode = mainNodeList[4];
                // The child at index 5 is skipped.
                XmlNode toolbarPositionNode = mainNodeList[6];

                this.title = titleNode.InnerText;
                this.url = urlNode.InnerText;
                this.description = descriptionNode.InnerText;

                BuildLabelList( labelsNode.OuterXml );

                this.linkFolderParentId = ulong.Parse( parentIdNode.InnerText );
                this.toolbarPosition = int.Parse( toolbarPositionNode.InnerText );
            }
        }

        /// <summary>
        /// Adds, in document order, the value of each child that has exactly one attribute.
        /// </summary>
        private void BuildLabelList( string xml ) {
            labelList = new List<string>();
            if( xml == "" ) { return; }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);

            if( xmlDoc.HasChildNodes && xmlDoc.ChildNodes.Count == 1 ) {
                XmlNodeList mainNodeList = xmlDoc.ChildNodes[0].ChildNodes;
                foreach( XmlNode node in mainNodeList ) {
                    if( node.Attributes.Count == 1 ) {
                        this.labelList.Add( node.Attributes[0].Value );
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Labels are numbered from 0, as in "labelList: label0=work".
        /// </summary>
        public override string ToString() {
            string str = "Bookmark:\n";

            str += "id=" + id.ToString() + "\n";
            str += "permission=" + permission.ToString() + "\n";
            str += "title=" + title.ToString() + "\n";
            str += "url=" + url.ToString() + "\n";
            str += "description=" + description.ToString() + "\n";
            for( int i = 0; i < labelList.Count; i++ ) {
                str += "labelList: label" + i + "=" + labelList[i] + "\n";
            }
            str += "parentId=" + linkFolderParentId.ToString() + "\n";
            str += "toolbarPosition=" + toolbarPosition.ToString() + "\n";

            return str;
        }


        /// <summary>
        /// Adds a line only for each non-empty field, in a fixed order. For example, title News, an
        /// empty url and description, labels a and b, and permission PUBLIC give "Title: News",
        /// "Labels: a, b" and "Visibility: Public" on three lines. A permission other than public
        /// or private, in any letter case, adds no line.
        /// </summary>
        public virtual string TooltipText {
            get {
                string tooltipText = "";

                if( title != "" ) {
                    tooltipText += "Title: " + title + "\n";
                }

                if( url != "" ) {
                    tooltipText += "URL: " + url + "\n";
                }

                if( description != "" ) {
                    tooltipText += "Description: " + description + "\n";
                }

                if( labelList.Count > 0 ) {
                    tooltipText += "Labels: ";
                    for( int i = 0; i < labelList.Count; i++ ) {
                        tooltipText += labelList[i];
                        if( i + 1 < labelList.Count ) {
                            tooltipText += ", ";
                        }
                    }
                    tooltipText += "\n";
                }

                if( permission.ToLower() == "public" ) {
                    tooltipText += "Visibility: Public\n";
                }
                else if( permission.ToLower() == "private" ) {
                    tooltipText += "Visibility: Private\n";
                }

                tooltipText = tooltipText.Trim(); //To remove any silly trailing whitespace characters.

                return tooltipText;
            }
        }

    }
}
