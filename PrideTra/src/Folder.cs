/*
 * Models one folder of a bookmark tree. The XML constructor fills the folder's own attributes and
 * fields but never childFolders or childBookmarks, which start empty. The search, print and
 * collect methods walk the subtree depth-first, checking a folder's own bookmarks before its child
 * folders, and GetTooltipText combines the recursive counts with owner and subscriber details.
 */
using System;
using System.Collections.Generic;
using System.Xml;
namespace PrideTra
{
    public class Folder
    {
        /// <summary>
        /// Set from the id attribute or from an id child element, and stays 0 when neither is
        /// present.
        /// </summary>
        public ulong id = 0;
        public ulong parentId = 0;
        public int toolbarPosition = 0;
        public string type = "";
        public string name = "";
        public List<string> subscribedUsers = new List<string>();
        public string ownerName = "";
        /// <summary>
        /// The XML constructor never fills these two collections; they stay empty until something
        /// adds to them.
        /// </summary>
        public FolderList childFolders = new FolderList();
        public BookmarkList childBookmarks = new BookmarkList();

        public Folder() { }

        public Folder(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // Requires exactly one top-level node; a leading XML declaration or comment makes two,
            // and then every field keeps its default.
            if (doc.HasChildNodes && doc.ChildNodes.Count == 1)
            {
                XmlAttributeCollection attributes = doc.ChildNodes[0].Attributes;
                // Attribute names match case-sensitively; ulong.Parse throws FormatException or
                // OverflowException on a non-numeric or out-of-range value, and nothing here
                // catches it.
                foreach (XmlAttribute attribute in attributes)
                {
                    if (attribute.Name == "id")
                    {
                        this.id = ulong.Parse(attribute.InnerText);
                    }
                    else if (attribute.Name == "parent")
                    {
                        this.parentId = ulong.Parse(attribute.InnerText);
                    }
                    else if (attribute.Name == "type")
                    {
                        this.type = attribute.InnerText;
                    }
                }
                XmlNodeList nodes = doc.ChildNodes[0].ChildNodes;
                foreach (XmlNode node in nodes)
                {
                    // Child element names are lowercased before matching, unlike attribute names,
                    // so FolderName, folderName and name all set the name.
                    string lowerName = node.Name.ToLower();
                    if (lowerName == "foldername" || lowerName == "name")
                    {
                        this.name = node.InnerText;
                    }
                    else if (lowerName == "subscribedusers")
                    {
                        BuildSubscribedUsers(node.OuterXml);
                    }
                    else if (lowerName == "toolbarposition")
                    {
                        this.toolbarPosition = int.Parse(node.InnerText);
                    }
                    else if (lowerName == "ownername")
                    {
                        this.ownerName = node.InnerText;
                    }
                    else if (lowerName == "id")
                    {
                        // Child elements are read after the attributes, so an id element overrides
                        // an id attribute: attribute 5 and element 7 give id 7.
                        this.id = ulong.Parse(node.InnerText);
                    }
                }
            }
        }

        private void BuildSubscribedUsers(string xml)
        {
            // Replaces the list rather than appending, so a second subscribedusers element
            // discards the users found by the first.
            subscribedUsers = new List<string>();
            if (xml == "")
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            if (doc.HasChildNodes && doc.ChildNodes.Count == 1)
            {
                XmlNodeList rootNodes = doc.ChildNodes[0].ChildNodes;
                foreach (XmlNode node in rootNodes)
                {
                    // Only entries with exactly one child count: a user element containing only
                    // the text u1 adds u1, while an entry with two child elements or none is
                    // skipped.
                    if (node.ChildNodes.Count == 1)
                    {
                        subscribedUsers.Add(node.ChildNodes[0].InnerText);
                    }
                }
            }
        }

        public bool ContainsBookmarkWithId(ulong id)
        {
            // Returns on the first match after checking this folder's own bookmarks, and only then
            // recurses into the child folders.
            foreach (Bookmark bookmark in this.childBookmarks)
            {
                if (bookmark.id == id)
                {
                    return true;
                }
            }
            foreach (Folder folder in this.childFolders)
            {
                if (folder.ContainsBookmarkWithId(id))
                {
                    return true;
                }
            }
            return false;
        }

        public bool ContainsBookmarkWithUrl(string url)
        {
            foreach (Bookmark bookmark in this.childBookmarks)
            {
                // Exact, case-sensitive string comparison, so a URL that differs only in case or
                // by a trailing slash does not match.
                if (bookmark.url == url)
                {
                    return true;
                }
            }
            foreach (Folder folder in this.childFolders)
            {
                if (folder.ContainsBookmarkWithUrl(url))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Pre-order dump: this folder's description, one line per own bookmark, two blank lines,
        /// then each child folder's dump in turn.
        /// </summary>
        public string PrintFolderContents()
        {
            string contents = this.ToString() + "\n";
            foreach (Bookmark bookmark in this.childBookmarks)
            {
                contents = contents + bookmark.ToString() + "\n";
            }
            contents += "\n\n";
            foreach (Folder folder in this.childFolders)
            {
                contents += folder.PrintFolderContents();
            }
            return contents;
        }

        public BookmarkList GetAllNestedBookmarks()
        {
            BookmarkList bookmarks = new BookmarkList();
            // Collects in pre-order: with own bookmark b1, child A holding b2, A's child holding
            // b3 and a second child B holding b4, the result is b1, b2, b3, b4.
            this.AddNestedBookmarks(bookmarks, this);
            return bookmarks;
        }

        private void AddNestedBookmarks(BookmarkList bookmarks, Folder folder)
        {
            foreach (Bookmark bookmark in folder.childBookmarks)
            {
                bookmarks.Add(bookmark);
            }
            foreach (Folder child in folder.childFolders)
            {
                this.AddNestedBookmarks(bookmarks, child);
            }
        }

        public override string ToString()
        {
            string contents = "Folder:\n";
            contents = contents + "id=" + id + "\n";
            contents = contents + "parentId=" + parentId + "\n";
            contents = contents + "type=" + type + "\n";
            contents = contents + "name=" + name + "\n";
            for (int i = 0; i < this.subscribedUsers.Count; i++)
            {
                contents = contents + "subscribedUsers: user" + i + "=" + this.subscribedUsers[i] + "\n";
            }
            contents = contents + "toolbarPosition=" + toolbarPosition + "\n";
            contents = contents + "ownerName=" + ownerName + "\n";
            return contents;
        }

        public string GetTooltipText(bool userIsOwner)
        {
            string tooltip = "";
            if (this.ownerName != null && !userIsOwner)
            {
                tooltip = tooltip + "Owner: " + this.ownerName + "\n";
            }
            tooltip = tooltip + "Child Bookmarks: " + this.CountAllChildBookmarksRecursive() + "\n";
            tooltip = tooltip + "Child Folders: " + this.CountAllChildFoldersRecursive() + "\n";
            if (this.subscribedUsers.Count > 0)
            {
                tooltip = tooltip + "Subscribed Users: " + this.subscribedUsers.Count + "\n";
                for (int i = 0; i < this.subscribedUsers.Count; i++)
                {
                    string user = this.subscribedUsers[i];
                    // Users are numbered from 1, so two users a and b give "Subscribed Users: 2"
                    // followed by " 1. a" and " 2. b" on separate lines.
                    tooltip = tooltip + " " + (i + 1) + ". " + user + "\n";
                }
            }
            // Removes the trailing newline left by the last appended line.
            tooltip = tooltip.Trim();
            return tooltip;
        }

        private int CountAllChildBookmarksRecursive()
        {
            int count = 0;
            foreach (Folder folder in this.childFolders)
            {
                count += folder.CountAllChildBookmarksRecursive();
            }
            // Counts every bookmark in the subtree, own ones included: two own bookmarks plus a
            // child folder holding three gives 5.
            return (count += this.childBookmarks.Count);
        }

        private int CountAllChildFoldersRecursive()
        {
            int count = 0;
            foreach (Folder folder in this.childFolders)
            {
                count += folder.CountAllChildFoldersRecursive();
            }
            // Counts descendants but not this folder: two children, one of which has a child of
            // its own, give 1 + 0 + 2 = 3.
            return (count += this.childFolders.Count);
        }
    }
}
