/*
 * Parses a reply listing incoming buddy requests. When the base reports success, the constructor
 * parses the raw response string again and turns each "buddy" element under the document's second
 * top-level node into a Buddy. The AddXmlObjects override fills xmlObjects with only the "result"
 * and "message" elements, each kept as outer XML.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using PrideTra.ApiResponses.SuccessBaseResponses;

namespace PrideTra.ApiResponses.BuddyListResponses
{
    /// <summary>
    /// The response to a request for the incoming buddy requests. When successful,
    /// every buddy node of the response is added to the list of incoming buddy requests.
    /// </summary>
    public class BuddyListGetIncomingBuddyRequestsResponse : SimpleSuccessBaseResponse
    {
        public const string ApiTag = "BuddyListGetIncomingBuddyRequests";
        public BuddyList incomingBuddyRequests = new BuddyList();

        public BuddyListGetIncomingBuddyRequestsResponse(HttpWebResponse response)
            : base(response)
        {
            if (wasSuccessful)
            {
                buildIncomingBuddyRequests();
            }
        }

        protected void buildIncomingBuddyRequests()
        {

            // Reset first, so a reply of the wrong shape yields an empty list.
            this.incomingBuddyRequests = new BuddyList();

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(responseString);

            // Exactly two top-level nodes are expected, such as an XML declaration followed by the
            // root element; any other count adds no buddies.
            if(doc.HasChildNodes && doc.ChildNodes.Count == 2)
            {
                XmlNodeList topLevelNodes = doc.ChildNodes[1].ChildNodes;
                foreach (XmlNode node in topLevelNodes)
                {
                    // This name match is case-sensitive, unlike the lowercase comparison in
                    // AddXmlObjects.
                    if (node.Name == "buddy")
                    {
                        this.incomingBuddyRequests.Add(new Buddy(node.OuterXml));
                    }
                }
            }
                
        }

        protected override void AddXmlObjects(string responseString)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(responseString);
            // A fresh dictionary replaces any earlier one; a second "result" or "message" element
            // would make Add throw ArgumentException.
            this.xmlObjects = new Dictionary<string, string>();

            if (doc.HasChildNodes && doc.ChildNodes.Count == 2)
            {
                XmlNodeList topLevelNodes = doc.ChildNodes[1].ChildNodes;
                foreach (XmlNode node in topLevelNodes)
                {
                    if (node.Name.ToLower() == "result")
                    {
                        xmlObjects.Add("result", node.OuterXml);
                    }
                    if (node.Name.ToLower() == "message")
                    {
                        xmlObjects.Add("message", node.OuterXml);
                    }
                }
            }

        }


        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
