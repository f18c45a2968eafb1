// A stand-in for the Calbenia server, written from the client's code (PrideTra), for running
// and testing the client here. This file: the servlets a logged-in user can call, each working on
// the in-memory store and writing the reply the client's parser reads.
using System;
using System.Collections.Generic;
using System.Linq;
using static CalbeniaServer.ServerFailure;

namespace CalbeniaServer
{
    // One method per servlet; callers hold the store's lock. Every check runs before any change,
    // so a ServerFailure (answered FAILURE + message) leaves the store as it was: the client sends
    // a failed NodeAction a second time.
    public class Servlets
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";
        private const int ListLength = 10;

        private Store store;

        public Servlets(Store store) { this.store = store; }

        public string Answer(string servlet, Account account, Query query)
        {
            switch (servlet)
            {
                case "GetFoldersAndLinks": return GetFoldersAndLinks(account);
                case "Top10Bookmarked": return RankedReply(account, store.PublicLinks());
                case "RecommenderServlet": return Recommender(account);
                case "MostRecentlyAdded": return MostRecentlyAdded(account);
                case "Random": return RandomBookmark(account);
                case "BuddyList": return BuddyList(account, query);
                case "NodeAction": return NodeAction(account, query);
                case "ShareFolder": return ShareFolder(account, query);
                case "Inbox": return Inbox(account, query);
                default: throw new ServerFailure("Unknown servlet \"" + servlet + "\"");
            }
        }

        // The user's own folders (root, inbox, the rest) and, hung under the user's root, each
        // accepted shared folder with all it holds; the links in all of these; the labels on the
        // user's own links.
        private string GetFoldersAndLinks(Account account)
        {
            List<FolderRecord> folders = store.Folders.Values.Where(f => f.Owner == account.Name).OrderBy(f => f.Id).ToList();
            Dictionary<ulong, ulong> parents = folders.ToDictionary(f => f.Id, f => f.ParentId);
            foreach (FolderRecord shared in store.SubscribedFolders(account))
            {
                folders.Add(shared);
                parents[shared.Id] = account.RootId;
                foreach (FolderRecord below in store.Descendants(shared.Id))
                {
                    folders.Add(below);
                    parents[below.Id] = below.ParentId;
                }
            }
            List<string> labels = store.Links.Values.Where(l => l.Owner == account.Name).SelectMany(l => l.Labels)
                .Distinct().OrderBy(l => l, StringComparer.Ordinal).ToList();

            Reply reply = new Reply("result", "SUCCESS");
            reply.Start("alllabellist");
            WriteLabels(reply, labels);
            reply.End();
            reply.Start("bookmarklist");
            foreach (LinkRecord link in store.Links.Values.Where(l => parents.ContainsKey(l.ParentId)).OrderBy(l => l.Id))
            {
                WriteLink(reply, link);
            }
            reply.End();
            reply.Start("folderlist");
            foreach (FolderRecord folder in folders)
            {
                WriteFolder(reply, folder, parents[folder.Id]);
            }
            return reply.Finish();
        }

        private void WriteLabels(Reply reply, IEnumerable<string> labels)
        {
            foreach (string label in labels)
            {
                reply.Start("label", "name", label);
                reply.End();
            }
        }

        // Attributes id then permission, and seven children read by position; the sixth, which
        // the client skips, is the created date.
        private void WriteLink(Reply reply, LinkRecord link)
        {
            reply.Start("link", "id", link.Id.ToString(), "permission", link.Permission);
            reply.Elements("title", link.Title, "url", link.Url, "description", link.Description);
            reply.Start("labels");
            WriteLabels(reply, link.Labels);
            reply.End();
            reply.Elements("parentid", link.ParentId.ToString(), "createddate", link.Created.ToString(DateFormat),
                "toolbarposition", link.ToolbarPosition.ToString());
            reply.End();
        }

        private void WriteFolder(Reply reply, FolderRecord folder, ulong parentId)
        {
            reply.Start("folder", "id", folder.Id.ToString(), "parent", parentId.ToString(), "type", folder.Type);
            reply.Elements("foldername", folder.Name);
            reply.Start("subscribedusers");
            foreach (string user in folder.Subscribers)
            {
                reply.Entry("user", "name", user);
            }
            reply.End();
            reply.Elements("toolbarposition", folder.ToolbarPosition.ToString(), "ownername", folder.Owner);
            reply.End();
        }

        // Public links of other users whose url this user has not bookmarked, ranked as the top
        // ten is.
        private string Recommender(Account account)
        {
            HashSet<string> mine = new HashSet<string>(store.Links.Values.Where(l => l.Owner == account.Name).Select(l => l.Url));
            return RankedReply(account, store.PublicLinks().Where(l => l.Owner != account.Name && !mine.Contains(l.Url)));
        }

        // Groups the links by url and ranks the urls by how many users bookmarked them (ties by
        // url), at most ten. Seven children each, read by position.
        private string RankedReply(Account account, IEnumerable<LinkRecord> links)
        {
            var entries = links.GroupBy(l => l.Url)
                .Select(g => new { Url = g.Key, Users = g.Select(l => l.Owner).Distinct().Count() })
                .OrderByDescending(e => e.Users).ThenBy(e => e.Url, StringComparer.Ordinal).Take(ListLength).ToList();
            int userCount = Math.Max(1, store.Accounts.Count);

            Reply reply = new Reply("loggedinas", account.Name);
            reply.Start("bookmarklist");
            for (int i = 0; i < entries.Count; i++)
            {
                string users = entries[i].Users.ToString();
                reply.Entry("bookmark", "URL", entries[i].Url, "ENCODEDURL", Uri.EscapeDataString(entries[i].Url),
                    "HITCOUNT", users, "HITCOUNTTOSORTBY", users, "RANK", (i + 1).ToString(), "NUMBEROFUSERS", users,
                    "PERCENTAGE", (entries[i].Users * 100 / userCount).ToString());
            }
            return reply.Finish();
        }

        // The newest public links, newest first; six children each, read by position.
        private string MostRecentlyAdded(Account account)
        {
            Reply reply = new Reply("loggedinas", account.Name);
            reply.Start("bookmarklist");
            foreach (LinkRecord link in store.PublicLinks().OrderByDescending(l => l.Id).Take(ListLength))
            {
                reply.Entry("bookmark", "ID", link.Id.ToString(), "TITLE", link.Title, "URL", link.Url,
                    "CREATEDDATE", link.Created.ToString(DateFormat), "ENCODEDLINK", Uri.EscapeDataString(link.Url), "NAME", link.Owner);
            }
            return reply.Finish();
        }

        // One public link picked at random (elements named with exact case); with none, an empty list.
        private string RandomBookmark(Account account)
        {
            List<LinkRecord> links = store.PublicLinks().ToList();
            Reply reply = new Reply("loggedinas", account.Name);
            reply.Start("bookmarklist");
            if (links.Count > 0)
            {
                LinkRecord link = links[store.Random.Next(links.Count)];
                reply.Entry("bookmark", "Title", link.Title, "URL", link.Url, "EncodedLink", Uri.EscapeDataString(link.Url),
                    "EncodedName", Uri.EscapeDataString(link.Title));
            }
            return reply.Finish();
        }

        private string BuddyList(Account account, Query query)
        {
            string action = query.Get("action");
            string name = query.Get("name");
            string nick = query.Get("nick");
            BuddyEntry buddy = account.FindBuddy(name);
            Reply reply = new Reply("result", "SUCCESS");
            switch (action)
            {
                case "display":
                    reply.Start("buddylist");
                    foreach (BuddyEntry entry in account.Buddies)
                    {
                        reply.Entry("buddy", "username", entry.Name, "nickname", entry.Nickname);
                    }
                    return reply.Finish();
                case "add":
                    // A request to name; the nickname is kept for when name accepts.
                    Account other = store.Find(name);
                    Require(other != null && other != account, "There is no other user named \"" + name + "\"");
                    Require(buddy == null, "\"" + name + "\" is already your buddy");
                    Require(other.FindRequestFrom(account.Name) == null, "You have already asked \"" + name + "\"");
                    Require(account.FindRequestFrom(name) == null, "\"" + name + "\" has already asked you; answer that request");
                    other.IncomingRequests.Add(new BuddyEntry { Name = account.Name, Nickname = nick });
                    return Reply.Success();
                case "edit":
                    Require(buddy != null, "\"" + name + "\" is not your buddy");
                    buddy.Nickname = Keep(nick, buddy.Name);
                    return Reply.Success();
                case "remove":
                    // Both stop being buddies.
                    Require(buddy != null, "\"" + name + "\" is not your buddy");
                    account.Buddies.Remove(buddy);
                    store.Find(name).Buddies.RemoveAll(b => b.Name == account.Name);
                    return Reply.Success();
                case "setBuddyRequests":
                    // Accepted "true" makes both buddies, "false" declines.
                    string asker = query.Get("UserName");
                    string accepted = query.Get("Accepted");
                    BuddyEntry request = account.FindRequestFrom(asker);
                    Require(request != null, "You have no buddy request from \"" + asker + "\"");
                    Require(accepted == "true" || accepted == "false", "Accepted must be \"true\" or \"false\"");
                    account.IncomingRequests.Remove(request);
                    if (accepted == "true")
                    {
                        store.Find(asker).Buddies.Add(new BuddyEntry { Name = account.Name, Nickname = Keep(request.Nickname, account.Name) });
                        account.Buddies.Add(new BuddyEntry { Name = asker, Nickname = asker });
                    }
                    return Reply.Success();
                case "getBuddyRequests":
                    // The client reads each buddy element straight under the root.
                    foreach (BuddyEntry entry in account.IncomingRequests)
                    {
                        reply.Entry("buddy", "username", entry.Name, "nickname", entry.Name);
                    }
                    return reply.Finish();
                case "viewPendingBuddyRequests":
                    return Reply.Success();
                default:
                    throw new ServerFailure("Unknown BuddyList action \"" + action + "\"");
            }
        }

        private string NodeAction(Account account, Query query)
        {
            string action = query.Get("action");
            int position;
            switch (action)
            {
                case "addLink":
                    FolderRecord parent = store.OwnFolder(account, query.Get("parentFolderID"));
                    string url = query.Get("linkURL");
                    Require(url != "", "A link needs a URL");
                    string permission = Permission(query.Get("linkPermission"), "private");
                    position = ToolbarPosition(query.Get("toolbarPosition"), 0);
                    LinkRecord added = store.AddLink(account.Name, parent.Id, Keep(query.Get("linkName"), url), url, query.Get("linkDescription"));
                    added.Permission = permission;
                    added.Labels = Labels(query.Get("labelNames"));
                    added.ToolbarPosition = position;
                    return Reply.Success();
                case "addFolder":
                    // The client reads the new id as the bare text of result.
                    FolderRecord above = store.OwnFolder(account, query.Get("parentFolderID"));
                    string name = query.Get("folderName");
                    Require(name != "", "A folder needs a name");
                    position = ToolbarPosition(query.Get("toolbarPosition"), 0);
                    return Reply.Of("result", store.AddFolder(account.Name, above.Id, name, "folder", position).Id.ToString());
                case "editLink":
                    // A field left out keeps its old value.
                    LinkRecord link = store.OwnLink(account, query.Get("linkID"));
                    permission = Permission(query.Get("linkPermission"), link.Permission);
                    position = ToolbarPosition(query.Get("toolbarPosition"), link.ToolbarPosition);
                    link.Title = Keep(query.Get("linkName"), link.Title);
                    link.Url = Keep(query.Get("linkURL"), link.Url);
                    link.Description = Keep(query.Get("linkDescription"), link.Description);
                    link.Permission = permission;
                    link.Labels = query.Get("labelNames") != "" ? Labels(query.Get("labelNames")) : link.Labels;
                    link.ToolbarPosition = position;
                    return Reply.Success();
                case "editFolder":
                    FolderRecord edited = store.OwnPlainFolder(account, query.Get("folderID"));
                    position = ToolbarPosition(query.Get("toolbarPosition"), edited.ToolbarPosition);
                    edited.Name = Keep(query.Get("folderName"), edited.Name);
                    edited.ToolbarPosition = position;
                    return Reply.Success();
                case "deleteLink":
                    store.Links.Remove(store.OwnLink(account, query.Get("linkID")).Id);
                    return Reply.Success();
                case "deleteFolder":
                    store.DeleteFolder(store.OwnPlainFolder(account, query.Get("folderID")));
                    return Reply.Success();
                case "moveLink":
                    LinkRecord moved = store.OwnLink(account, query.Get("linkID"));
                    moved.ParentId = store.OwnFolder(account, query.Get("destFolderID")).Id;
                    return Reply.Success();
                case "moveFolder":
                    FolderRecord folder = store.OwnPlainFolder(account, query.Get("folderID"));
                    FolderRecord destination = store.OwnFolder(account, query.Get("destFolderID"));
                    Require(!store.IsInside(destination.Id, folder.Id), "A folder cannot be moved into itself");
                    folder.ParentId = destination.Id;
                    return Reply.Success();
                default:
                    throw new ServerFailure("Unknown NodeAction action \"" + action + "\"");
            }
        }

        private static string Keep(string sent, string old) { return sent != "" ? sent : old; }

        private static string Permission(string sent, string old)
        {
            string permission = Keep(sent.ToLowerInvariant(), old);
            Require(permission == "public" || permission == "private", "linkPermission must be \"public\" or \"private\"");
            return permission;
        }

        // "1" puts the node on the toolbar, "0" keeps it off; other whole numbers are kept as sent.
        private static int ToolbarPosition(string sent, int old)
        {
            int position = old;
            Require(sent == "" || int.TryParse(sent, out position), "toolbarPosition must be a whole number");
            return position;
        }

        // labelNames holds every label in one value, comma-separated.
        private static List<string> Labels(string sent)
        {
            return sent.Split(',').Select(l => l.Trim()).Where(l => l != "").Distinct().ToList();
        }

        private string ShareFolder(Account account, Query query)
        {
            string action = query.Get("action");
            string folderId = query.Get("folderid");
            switch (action)
            {
                case "invite":
                    FolderRecord shared = store.OwnPlainFolder(account, folderId);
                    foreach (string name in SharingUsers(account, query).Where(n => !shared.Subscribers.Contains(n) && !shared.Invited.Contains(n)))
                    {
                        shared.Invited.Add(name);
                    }
                    return Reply.Success();
                case "revoke":
                    // A subscriber who names only itself leaves the shared folder that holds this one; else the owner revokes.
                    FolderRecord subscribed = store.FindFolder(folderId);
                    while (subscribed != null && !subscribed.Subscribers.Contains(account.Name))
                    {
                        subscribed = store.FindFolder(subscribed.ParentId.ToString());
                    }
                    List<string> names = query.GetAll("username");
                    if (subscribed != null && names.Count == 1 && names[0] == account.Name)
                    {
                        subscribed.Subscribers.Remove(account.Name);
                        return Reply.Success();
                    }
                    FolderRecord revoked = store.OwnPlainFolder(account, folderId);
                    foreach (string name in SharingUsers(account, query))
                    {
                        revoked.Invited.Remove(name);
                        revoked.Subscribers.Remove(name);
                    }
                    return Reply.Success();
                case "listinvites":
                    Reply reply = new Reply("result", "SUCCESS");
                    reply.Start("folders");
                    foreach (FolderRecord folder in store.Folders.Values.Where(f => f.Invited.Contains(account.Name)).OrderBy(f => f.Id))
                    {
                        WriteFolder(reply, folder, folder.ParentId);
                    }
                    return reply.Finish();
                case "accept":
                    FolderRecord accepted = InvitedFolder(account, folderId);
                    accepted.Invited.Remove(account.Name);
                    accepted.Subscribers.Add(account.Name);
                    return Reply.Success();
                case "reject":
                    InvitedFolder(account, folderId).Invited.Remove(account.Name);
                    return Reply.Success();
                default:
                    throw new ServerFailure("Unknown ShareFolder action \"" + action + "\"");
            }
        }

        // The repeated username values; each must be another existing user.
        private List<string> SharingUsers(Account account, Query query)
        {
            List<string> names = query.GetAll("username");
            Require(names.Count > 0, "No username given");
            foreach (string name in names)
            {
                Require(store.Find(name) != null && name != account.Name, "\"" + name + "\" is not another user");
            }
            return names;
        }

        private FolderRecord InvitedFolder(Account account, string idText)
        {
            FolderRecord folder = store.FindFolder(idText);
            Require(folder != null && folder.Invited.Contains(account.Name), "You have no invitation to the folder with the id \"" + idText + "\"");
            return folder;
        }

        // Sends a link to every user named in name (comma-separated): it lands, private, in each
        // recipient's inbox folder. Nothing is sent unless every recipient exists.
        private string Inbox(Account account, Query query)
        {
            string action = query.Get("action");
            Require(action == "send", "Unknown Inbox action \"" + action + "\"");
            List<string> names = query.Get("name").Split(',').Select(n => n.Trim()).Where(n => n != "").Distinct().ToList();
            Require(names.Count > 0, "No recipient given");
            List<string> unknown = names.Where(n => store.Find(n) == null).ToList();
            Require(unknown.Count == 0, "No such user: " + string.Join(", ", unknown));
            string url = query.Get("linkurl");
            Require(url != "", "A link needs a URL");
            foreach (string name in names)
            {
                Account recipient = store.Find(name);
                store.AddLink(recipient.Name, recipient.InboxId, Keep(query.Get("linkname"), url), url, query.Get("linkdesc"));
            }
            return Reply.Success();
        }
    }
}
