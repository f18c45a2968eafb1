/*
 * Turns a successful folders-and-links reply into a label list, flat bookmark and folder lists, a
 * tree rooted at the root-type folder, and the bookmarks filed under the inbox folder. The
 * builders run in a fixed order because the tree and inbox steps read bookmarkList and folderList,
 * which are built just before them. A missing element leaves the matching field at its empty
 * default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml;
using PrideTra.ApiResponses.SuccessBaseResponses;

namespace PrideTra.ApiResponses {
    public class GetFoldersAndLinksResponse : SimpleSuccessBaseResponse {
        public new const string ApiTag = "GetFoldersAndLinks";

        public BookmarkList bookmarkList = new BookmarkList();
        public FolderList folderList = new FolderList();
        public List<string> labelList = new List<string>();
        public Folder localBookmarksTree = new Folder();
        public BookmarkList inboxBookmarkList = new BookmarkList();


        /// <summary>
        /// The builders run outside the base constructor's try, so any exception thrown here
        /// escapes the constructor; in the threaded path BackgroundWorker then reports it in
        /// e.Error.
        /// </summary>
        public GetFoldersAndLinksResponse(HttpWebResponse response) : base(response) {
            if (wasSuccessful) {
                BuildLabelList();
                BuildBookmarksList();
                BuildFolderList();
                BuildLocalBookmarksTree();
                BuildInboxBookmarkList();
            }
        }


        /// <summary>
        /// Replaces labelList only when alllabellist exists. It then adds the value of each child
        /// that has exactly one attribute, in document order, and skips children with no attributes
        /// or several.
        /// </summary>
        protected void BuildLabelList() {
            if( !xmlObjects.Keys.Contains("alllabellist") ) { return; }

            labelList = new List<string>();

            string labelListStr = xmlObjects["alllabellist"];
            if( labelListStr == "" ) { return; }
            
            XmlDocument labelListXml = new XmlDocument();
            labelListXml.LoadXml( labelListStr );

            if( labelListXml.HasChildNodes && labelListXml.ChildNodes.Count == 1 ) {
                XmlNodeList mainNodeList = labelListXml.ChildNodes[0].ChildNodes;
                foreach( XmlNode node in mainNodeList ) {
                    if( node.Attributes.Count == 1 ) {
                        labelList.Add( node.Attributes[0].Value );
                    }
                }
            }
        }

        /// <summary>
        /// Passes the element's outer XML to BookmarkList; without the element the empty default
        /// list stays.
        /// </summary>
        protected void BuildBookmarksList() {
            if( !xmlObjects.Keys.Contains("bookmarklist") ) { return; }

            string bookmarkListStr = xmlObjects["bookmarklist"];

            bookmarkList = new BookmarkList( bookmarkListStr );
        }

        /// <summary>
        /// Passes the element's outer XML to FolderList; without the element the empty default list
        /// stays.
        /// </summary>
        protected void BuildFolderList() {
            if( !xmlObjects.Keys.Contains("folderlist") ) { return; }

            string folderListStr = xmlObjects["folderlist"];

            folderList = new FolderList( folderListStr );
        }

        /// <summary>
        /// Links folders and bookmarks by id, changing the Folder objects held in folderList, so
        /// folderList and the tree share the same objects. A Stack enumerates the last pushed item
        /// first, so both lists are walked in reverse: bookmarks A, B and C in one folder end up as
        /// C, B, A in childBookmarks.
        /// </summary>
        protected void BuildLocalBookmarksTree() {
            Stack<Folder> fStack = new Stack<Folder>(folderList);
            Stack<Bookmark> bStack = new Stack<Bookmark>(bookmarkList);

            foreach (Folder folder in fStack) {
                foreach (Bookmark bookmark in bStack) {
                    if (bookmark.linkFolderParentId == folder.id) {
                        folder.childBookmarks.Add( bookmark );
                    }
                }
                foreach (Folder childFolder in fStack) {
                    if (childFolder.parentId == folder.id ) {
                        folder.childFolders.Add( childFolder );
                    }
                }
                // With several root folders the last one visited wins, which is the first in
                // folderList because of the reversed walk. With none, localBookmarksTree stays the
                // Folder from its initializer.
                if( folder.type == "root" ) {
                    this.localBookmarksTree = folder;
                }
            }
        }

        /// <summary>
        /// Collects, in bookmarkList order, every bookmark whose parent id equals the id of the
        /// first inbox-type folder. With no inbox folder, the id of a newly made Folder is compared
        /// instead.
        /// </summary>
        protected void BuildInboxBookmarkList() {
            Folder inboxFolder = new Folder();
            foreach( Folder folder in folderList ) {
                if( folder.type == "inbox" ) {
                    inboxFolder = folder;
                    break;
                }
            }

            foreach (Bookmark bookmark in bookmarkList) {
                if (bookmark.linkFolderParentId == inboxFolder.id) {
                    inboxBookmarkList.Add(bookmark);
                }
            }
        }

        public override string GetApiTag() {
            return ApiTag;
        }
    }
}
