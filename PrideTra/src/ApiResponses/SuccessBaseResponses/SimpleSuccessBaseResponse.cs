/*
 * Decides success from the result element's first child: anything except the exact text FAILURE is
 * a success. A first child reading SUCCESS, or an empty one, succeeds, while a missing result
 * element or one with no children fails.
 */
using System;
using System.Net;
using System.Linq;
using System.Xml;

namespace PrideTra.ApiResponses.SuccessBaseResponses {
    public abstract class SimpleSuccessBaseResponse : ApiBaseResponse {
        public SimpleSuccessBaseResponse(HttpWebResponse response) : base(response) {
        }

        protected override bool DetermineSuccess() {
            if( !xmlObjects.Keys.Contains("result") ) { return false; }

            string resultXmlStr = xmlObjects["result"];
            XmlDocument resultXml = new XmlDocument();
            resultXml.LoadXml( resultXmlStr );

            if( resultXml.HasChildNodes && resultXml.ChildNodes.Count == 1 && resultXml.ChildNodes[0].ChildNodes.Count >= 1 ) {
                XmlNodeList resultNodes = resultXml.ChildNodes[0].ChildNodes;

                XmlNode status = resultNodes[0];

                string statusInnerText = status.InnerText;

                // The comparison is case-sensitive, so only the exact uppercase text fails.
                if( statusInnerText == "FAILURE" ) {
                    return false;
                }
                else {
                    return true;
                }
            }
            else {
                return false;
            }
        }

    }
}
