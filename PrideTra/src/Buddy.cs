/*
 * Builds a buddy from one XML element by copying its username and nickname children; unknown
 * children are ignored, and missing ones leave the fields empty.
 */
using System.Xml;
namespace PrideTra
{
    public class Buddy
    {
        public string name = "";
        public string nickname = "";

        public Buddy() { }

        public Buddy(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // The document must hold exactly one top-level node, so input with an XML declaration
            // before the root fails this test and yields an empty buddy.
            if (doc.HasChildNodes && doc.ChildNodes.Count == 1)
            {
                foreach (XmlNode node in doc.ChildNodes[0])
                {
                    if (node.Name == "username")
                    {
                        this.name = node.InnerText;
                    }
                    else if (node.Name == "nickname")
                    {
                        this.nickname = node.InnerText;
                    }
                }
            }
        }

        public override string ToString()
        {
            string contents = "Buddy:\n";
            contents = contents + "name=" + name + "\n";
            contents = contents + "nickname=" + nickname + "\n";
            return contents;
        }
    }
}
