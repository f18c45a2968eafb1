// A stand-in for the Calbenia server, written from the client's code (PrideTra), for running
// and testing the client here. This file: the in-memory store of accounts, folders and links.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static CalbeniaServer.ServerFailure;

namespace CalbeniaServer
{
    public class BuddyEntry
    {
        public string Name;
        public string Nickname;
    }

    public class Account
    {
        public string Name;
        public string Password;
        public ulong RootId;
        public ulong InboxId;
        public List<BuddyEntry> Buddies = new List<BuddyEntry>();
        // Buddy requests to this user: Name is who asked, Nickname the name the asker gave this user.
        public List<BuddyEntry> IncomingRequests = new List<BuddyEntry>();

        public BuddyEntry FindBuddy(string name) { return Buddies.FirstOrDefault(b => b.Name == name); }

        public BuddyEntry FindRequestFrom(string name) { return IncomingRequests.FirstOrDefault(r => r.Name == name); }
    }

    public class FolderRecord
    {
        public ulong Id;
        public string Name = "";
        public ulong ParentId;
        public string Type = "folder"; // or "root" or "inbox"
        public int ToolbarPosition;
        public string Owner = "";
        public List<string> Subscribers = new List<string>();
        public List<string> Invited = new List<string>();
    }

    public class LinkRecord
    {
        public ulong Id;
        public string Title = "";
        public string Url = "";
        public string Description = "";
        public List<string> Labels = new List<string>();
        public string Permission = "private";
        public ulong ParentId;
        public int ToolbarPosition;
        public DateTime Created = DateTime.Now;
        public string Owner = "";
    }

    // Everything the server knows; folders and links take their ids from one counter. Not
    // thread-safe by itself: callers hold Lock.
    public class Store
    {
        public readonly object Lock = new object();
        public Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public Dictionary<ulong, FolderRecord> Folders = new Dictionary<ulong, FolderRecord>();
        public Dictionary<ulong, LinkRecord> Links = new Dictionary<ulong, LinkRecord>();
        public Random Random = new Random();
        private ulong nextId = 1;

        // Reads one "username password" a line, skipping blank lines and lines starting with #.
        // Each account starts with a root folder and an inbox folder, both with parent 0.
        public Store(string seedFile)
        {
            foreach (string line in File.ReadAllLines(seedFile).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#")))
            {
                string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length != 2 || Accounts.ContainsKey(parts[0]))
                {
                    throw new FormatException("Seed line is not \"username password\" for a new user: " + line);
                }
                Account account = new Account { Name = parts[0], Password = parts[1] };
                account.RootId = AddFolder(account.Name, 0, "Bookmarks", "root", 0).Id;
                account.InboxId = AddFolder(account.Name, 0, "Inbox", "inbox", 0).Id;
                Accounts.Add(account.Name, account);
            }
        }

        public Account Find(string name)
        {
            Account account;
            return Accounts.TryGetValue(name, out account) ? account : null;
        }

        public FolderRecord AddFolder(string owner, ulong parentId, string name, string type, int toolbarPosition)
        {
            FolderRecord folder = new FolderRecord { Id = nextId++, Owner = owner, ParentId = parentId, Name = name, Type = type, ToolbarPosition = toolbarPosition };
            Folders.Add(folder.Id, folder);
            return folder;
        }

        public LinkRecord AddLink(string owner, ulong parentId, string title, string url, string description)
        {
            LinkRecord link = new LinkRecord { Id = nextId++, Owner = owner, ParentId = parentId, Title = title, Url = url, Description = description };
            Links.Add(link.Id, link);
            return link;
        }

        // The folder with the id written in idText, or null.
        public FolderRecord FindFolder(string idText)
        {
            ulong id;
            FolderRecord folder = null;
            return ulong.TryParse(idText, out id) && Folders.TryGetValue(id, out folder) ? folder : null;
        }

        // The user's own folder with this id; anything else fails.
        public FolderRecord OwnFolder(Account account, string idText)
        {
            FolderRecord folder = FindFolder(idText);
            Require(folder != null && folder.Owner == account.Name, "You have no folder with the id \"" + idText + "\"");
            return folder;
        }

        // Like OwnFolder, but the root and the inbox are refused.
        public FolderRecord OwnPlainFolder(Account account, string idText)
        {
            FolderRecord folder = OwnFolder(account, idText);
            Require(folder.Type == "folder", "The " + folder.Type + " folder cannot be changed");
            return folder;
        }

        public LinkRecord OwnLink(Account account, string idText)
        {
            ulong id;
            LinkRecord link = null;
            Require(ulong.TryParse(idText, out id) && Links.TryGetValue(id, out link) && link.Owner == account.Name,
                "You have no link with the id \"" + idText + "\"");
            return link;
        }

        // The folders below this one, at any depth, parents before children.
        public List<FolderRecord> Descendants(ulong folderId)
        {
            List<FolderRecord> found = new List<FolderRecord>();
            for (int i = -1; i < found.Count; i++)
            {
                ulong parentId = i < 0 ? folderId : found[i].Id;
                found.AddRange(Folders.Values.Where(f => f.ParentId == parentId).OrderBy(f => f.Id));
            }
            return found;
        }

        // True when folderId is ancestorId or lies anywhere below it.
        public bool IsInside(ulong folderId, ulong ancestorId)
        {
            FolderRecord folder;
            while (folderId != ancestorId && Folders.TryGetValue(folderId, out folder))
            {
                folderId = folder.ParentId;
            }
            return folderId == ancestorId;
        }

        // Removes the folder, every folder below it and every link they hold.
        public void DeleteFolder(FolderRecord folder)
        {
            HashSet<ulong> doomed = new HashSet<ulong>(Descendants(folder.Id).Select(f => f.Id));
            doomed.Add(folder.Id);
            foreach (ulong id in doomed)
            {
                Folders.Remove(id);
            }
            foreach (LinkRecord link in Links.Values.Where(l => doomed.Contains(l.ParentId)).ToList())
            {
                Links.Remove(link.Id);
            }
        }

        // Folders shared with the user and accepted, leaving out those that already come in
        // through an accepted shared folder above them.
        public List<FolderRecord> SubscribedFolders(Account account)
        {
            List<FolderRecord> shared = Folders.Values.Where(f => f.Subscribers.Contains(account.Name)).OrderBy(f => f.Id).ToList();
            return shared.Where(f => !shared.Any(above => above != f && IsInside(f.Id, above.Id))).ToList();
        }

        public IEnumerable<LinkRecord> PublicLinks() { return Links.Values.Where(l => l.Permission == "public"); }
    }
}
