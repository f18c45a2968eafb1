/*
 * Holds a list of sibling folders, built from XML by turning each child of the first top-level
 * node into a Folder, with lookups by id or name. The lookups scan only this list's own entries,
 * not the nested childFolders, and take the first match in list order.
 */
using System.Collections.Generic;
using System.Xml;
using System;
namespace PrideTra
{
    public class FolderList : System.Collections.Generic.List<Folder>
    {
        public FolderList() { }

        public FolderList(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            if (doc.HasChildNodes)
            {
                XmlNodeList rootNodes = doc.ChildNodes[0].ChildNodes;
                foreach (XmlNode node in rootNodes)
                {
                    this.Add(new Folder(node.OuterXml));
                }
            }
        }

        // returns a new Folder if one isn't found
        public Folder GetFolderWithId(ulong id)
        {
            foreach (Folder folder in this)
            {
                if (folder.id == id)
                {
                    return folder;
                }
            }
            Console.WriteLine("No folder exists with the id: " + id);
            // Never returns null: a miss logs to the console and returns a fresh Folder whose id
            // is 0 and whose name is empty.
            return new Folder();
        }

        public bool ContainsFolderWithName(string name)
        {
            foreach (Folder folder in this)
            {
                if (folder.name == name)
                {
                    return true;
                }
            }
            return false;
        }

        // returns zero if no folder has that name
        public ulong GetIdOfFolderWithName(string name)
        {
            foreach (Folder folder in this)
            {
                if (folder.name == name)
                {
                    return folder.id;
                }
            }
            // A folder parsed without an id also has id 0, so a result of 0 cannot tell a miss
            // from such a folder.
            return 0;
        }

        public Folder GetFolderWithName(string name)
        {
            foreach (Folder folder in this)
            {
                if (folder.name == name)
                {
                    return folder;
                }
            }
            // As with GetFolderWithId, a miss returns a new default Folder rather than null, but
            // here nothing is logged.
            return new Folder();
        }

        public override string ToString()
        {
            string contents = "FolderList:\n";
            for (int i = 0; i < Count; i++)
            {
                contents = contents + i + ". " + this[i].ToString() + "\n\n";
            }
            return contents;
        }
    }
}
