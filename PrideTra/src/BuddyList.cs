/*
 * Turns an XML document into a list of Buddy objects, one for each child of the root element, each
 * built from that child's outer XML. It adds linear lookups by name and nickname and a numbered
 * text dump.
 */
using System.Collections.Generic;
using System.Xml;
namespace PrideTra {
    public class BuddyList : List<Buddy> {
        public BuddyList() {
        }
        public BuddyList(string xml) {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xml);
            if (xmlDoc.HasChildNodes) {
                XmlNodeList xmlBuddies = xmlDoc.DocumentElement.ChildNodes;
                foreach (XmlNode xmlBuddy in xmlBuddies) {
                    Add(new Buddy(xmlBuddy.OuterXml));
                }
            }
        }
        public bool ContainsBuddyWithName(string name) {
            foreach (Buddy buddy in this) {
                // Exact, case-sensitive match; the scan stops at the first hit.
                if (buddy.name == name) return true;
            }
            return false;
        }
        public bool ContainsBuddyWithNickname(string nickname) {
            foreach (Buddy buddy in this) {
                if (buddy.nickname == nickname) return true;
            }
            return false;
        }
        public override string ToString() {
            string str = "BuddyList:\n";
            for (int i = 0; i < Count; i++) {
                // Numbering starts at zero, so two buddies give "0. …" and "1. …", each followed
                // by a blank line.
                str = str + i + ". " + this[i].ToString() + "\n\n";
            }
            return str;
        }
    }
}
