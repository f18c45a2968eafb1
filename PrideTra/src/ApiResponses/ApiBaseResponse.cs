/*
 * Wraps one HTTP reply. The constructor reads the body, stores each child of the root element in
 * xmlObjects under its lowercase name, and asks the subclass's DetermineSuccess whether the call
 * worked. On success it runs UpdateSessionData; on failure DetectedNotLoggedInError looks for
 * not-logged-in text, which ApiBaseRequest uses to decide whether to log in again. Derived
 * constructors read xmlObjects only when wasSuccessful is true.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using System.Xml;


namespace PrideTra.ApiResponses {
    public abstract class ApiBaseResponse {
        public const string ApiTag = "Base";

        public HttpWebResponse httpWebResponse;
        public bool wasSuccessful;
        /// <summary>
        /// Set only when the call failed with a parsed reply; it stays false for a null response or
        /// when an exception occurs first.
        /// </summary>
        public bool notLoggedInError;
        /// <summary>
        /// Maps each lowercase element name to that element's full outer XML, tags included. It is
        /// null until AddXmlObjects runs.
        /// </summary>
        public Dictionary<string, string> xmlObjects;

        public abstract string GetApiTag();
        protected abstract bool DetermineSuccess();


        public string responseString = "";

        /// <summary>
        /// DetermineSuccess and UpdateSessionData are virtual calls made here, so they run before
        /// any derived constructor body, though after derived field initializers.
        /// </summary>
        public ApiBaseResponse(HttpWebResponse response) {
            // A null response leaves wasSuccessful false, httpWebResponse and xmlObjects null and
            // responseString empty, and skips the log line.
            if (response == null) {
                wasSuccessful = false;
                return;
            }

            httpWebResponse = response;
            // Any exception from parsing, the success checks or UpdateSessionData is caught below
            // and leaves wasSuccessful false.
            try {
                responseString = ParseResponseString();
                AddXmlObjects(responseString);
                wasSuccessful = DetermineSuccess();
                if (wasSuccessful) {
                    UpdateSessionData();
                }
                else {
                    notLoggedInError = DetectedNotLoggedInError();
                }
            }
            catch (Exception) {
                wasSuccessful = false;
            }

            // Logs the tag with the current time as a Windows file time.
            Console.WriteLine(GetApiTag() + " - " + DateTime.Now.ToFileTime().ToString());
        }

        /// <summary>
        /// True only when both checks pass. The result element must have exactly one child whose
        /// text is exactly FAILURE. The message element must then have exactly one child whose
        /// lowercased text contains one of the three phrases. For example, "Not logged in."
        /// lowercases to "not logged in." and matches.
        /// </summary>
        private bool DetectedNotLoggedInError() {
            if( xmlObjects.Keys.Contains("result") ) {
                string resultXmlStr = xmlObjects["result"];

                XmlDocument resultXml = new XmlDocument();
                resultXml.LoadXml(resultXmlStr);

                if( resultXml.HasChildNodes && resultXml.ChildNodes.Count == 1 && resultXml.ChildNodes[0].ChildNodes.Count == 1 ) {
                    XmlNodeList resultNodes = resultXml.ChildNodes[0].ChildNodes;

                    XmlNode status = resultNodes[0];

                    string statusInnerText = status.InnerText;

                    if( statusInnerText == "FAILURE" ) {
                        if( xmlObjects.Keys.Contains("message") ) {
                            string messageXmlStr = xmlObjects["message"];

                            resultXml = new XmlDocument();
                            resultXml.LoadXml(messageXmlStr);

                            if (resultXml.HasChildNodes && resultXml.ChildNodes.Count == 1 && resultXml.ChildNodes[0].ChildNodes.Count == 1) {
                                XmlNodeList messageNodes = resultXml.ChildNodes[0].ChildNodes;

                                XmlNode messageNode = messageNodes[0];

                                string messageNodeInnerText = messageNode.InnerText.ToLower();

                                if (messageNodeInnerText.Contains("you must register or login") || messageNodeInnerText.Contains("you must register or log in") || messageNodeInnerText.Contains("not logged in")) {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Runs only after DetermineSuccess returned true, inside the constructor's try, so a throw
        /// here turns the response into a failure.
        /// </summary>
        protected virtual void UpdateSessionData() {
        }

        /// <summary>
        /// Expects exactly two top-level nodes, such as an XML declaration followed by the root
        /// element, and reads the children of the second. With any other count xmlObjects stays
        /// empty and the success checks fail.
        /// </summary>
        protected virtual void AddXmlObjects(string responseString) {
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops LoadXml from fetching external DTDs or entities.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(responseString);
            // Assigned only after LoadXml succeeds, so malformed XML leaves xmlObjects null.
            xmlObjects = new Dictionary<string, string>();

            if (xmlDoc.HasChildNodes && xmlDoc.ChildNodes.Count == 2) {
                XmlNodeList mainNodeList = xmlDoc.ChildNodes[1].ChildNodes;

                foreach (XmlNode node in mainNodeList) {
                    // Names are lowercased before Add, so two children whose names differ only in
                    // case make Add throw, and the constructor's catch turns that into a failed
                    // response.
                    xmlObjects.Add(node.Name.ToLower(), node.OuterXml);
                }
            }
        }

        private string ParseResponseString() {
            StreamReader reader = new StreamReader(httpWebResponse.GetResponseStream());
            string returnStr = reader.ReadToEnd();
            // Closing the reader closes the response, which hands its connection back for the
            // next request.
            reader.Close();
            return returnStr;
        }


        /// <summary>
        /// Returns a multi-line dump of the tag, both flags and the raw body, followed by blank
        /// lines.
        /// </summary>
        public string ToString() {
            string str = "";

            str += "RESPONSE TYPE: " + GetApiTag() + "\n";

            str += "SUCCESS: " + wasSuccessful + "\n";
            str += "NOT LOGGED IN ERROR: " + notLoggedInError + "\n";

            str += "RESPONSE STRING: \n" + responseString + "\n";

            str += "\n\n";

            return str;
        }

    }
}
