using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using CalbeniaController;
using PrideTra;
using PrideTra.ApiResponses;
using Xunit;

namespace CalbeniaTests
{
    /// <summary>
    /// Starts the server stand-in on a free loopback port with the seed accounts, points
    /// Globals.Host at it and sends through a Controller as a caller does.
    /// </summary>
    public sealed class LiveServer : IDisposable
    {
        public readonly CalbeniaServer.Server Server;
        public readonly Controller Controller = new Controller();
        public string Error;

        public LiveServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Server = new CalbeniaServer.Server(port, null);
            Server.Start();
            Globals.Host = "http://127.0.0.1:" + port;
            SessionData.EndSession();
            SessionData.loginRequest = null;
            SessionData.username = "";
            SessionData.UpdateIncomingBuddyRequests(new BuddyList());
            SessionData.UpdateIncomingFolderInvites(new FolderList());
        }

        public RequestManager Requests { get { return Controller.RequestManager; } }

        public List<string> SentTags { get { return Controller.ResponseManager.Responses.Select(r => r.GetApiTag()).ToList(); } }

        /// <summary>
        /// Sends the queue; true when no error reached the error handler.
        /// </summary>
        public bool Send()
        {
            Error = null;
            Controller.SendRequestsNonThreaded(delegate(object message, EventArgs e) { Error = (string)message; }, null);
            return Error == null;
        }

        public void LogIn(string username)
        {
            SessionData.EndSession();
            Requests.AddLoginRequest(username, username + "pass", "no", "no");
            Assert.True(Send(), Error);
        }

        public T Response<T>() where T : ApiBaseResponse
        {
            return Controller.ResponseManager.Responses.OfType<T>().Last();
        }

        public static Folder FolderNamed(string name)
        {
            return SessionData.userFolders.FirstOrDefault(f => f.name == name);
        }

        public static Bookmark LinkTitled(string title)
        {
            return SessionData.userBookmarks.FirstOrDefault(b => b.title == title);
        }

        public ulong RootId { get { return SessionData.userBookmarksTree.id; } }

        /// <summary>
        /// Adds a link to the user's root folder and sends it with its folder refresh.
        /// </summary>
        public void AddLink(string title, string url, string permission)
        {
            Requests.AddNodeActionAddLinkRequest(RootId.ToString(), title, url, permission, "", "", "0");
            Assert.True(Send(), Error);
        }

        public void Dispose()
        {
            Server.Stop();
            SessionData.EndSession();
        }
    }
}
