/*
 * Reads the id of a newly created folder from the "result" XML of an add-folder reply. Parsing
 * runs whether or not the reply succeeded, and a parse failure shows a message box instead of
 * propagating.
 */
using PrideTra.ApiResponses.SuccessBaseResponses;
using System;
using System.Net;
using System.Windows.Forms;
using System.Xml;
namespace PrideTra.ApiResponses.NodeActionResponses
{
    public class NodeActionAddFolderResponse : SimpleSuccessBaseResponse
    {
        public const string ApiTag = "NodeActionAddFolder";
        public ulong folderId;

        public NodeActionAddFolderResponse(System.Net.HttpWebResponse response) : base(response)
        {
            ParseFolderId();
        }

        private void ParseFolderId()
        {
            try
            {
                // A missing "result" entry returns early and leaves folderId at 0.
                if (!xmlObjects.ContainsKey("result"))
                {
                    return;
                }
                string xml = xmlObjects["result"];
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                if (doc.HasChildNodes)
                {
                    XmlNodeList rootNodes = doc.ChildNodes[0].ChildNodes;
                    // A result element containing just the text 42 has a text node as its first
                    // child, so folderId becomes 42; an element child has a null Value, an empty
                    // root has no child, and both cases end in the catch.
                    this.folderId = ulong.Parse(rootNodes[0].Value);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Error in adding folder. We are aware of this issue and are investigating it." +
                 " Please close the Add Folder window and try again.");
            }
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
