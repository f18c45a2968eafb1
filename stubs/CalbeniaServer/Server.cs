// A stand-in for the Calbenia server, written from the client's code (PrideTra), for running
// and testing the client here. This file: the HTTP listener, the sessions and the Login servlet.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace CalbeniaServer
{
    // Answers GET http://127.0.0.1:PORT/{Servlet}?agent=ext&... Every servlet but Login needs
    // the session cookie Login sets. Requests are served on pool threads; one lock guards the
    // store and the sessions.
    public class Server
    {
        public const string SessionCookieName = "CalbeniaSession";
        public const string NotLoggedInMessage = "You must register or login";

        private int port;
        private Store store;
        private Servlets servlets;
        private Dictionary<string, string> sessions = new Dictionary<string, string>();
        private HttpListener listener;
        private Thread listenThread;

        // seedFile holds the accounts, one "username password" a line; null means the seed.txt
        // beside this assembly.
        public Server(int port, string seedFile)
        {
            this.port = port;
            this.store = new Store(seedFile ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.txt"));
            this.servlets = new Servlets(store);
        }

        public string Prefix { get { return "http://127.0.0.1:" + port + "/"; } }

        public void Start()
        {
            listener = new HttpListener();
            listener.Prefixes.Add(Prefix);
            listener.Start();
            listenThread = new Thread(Listen);
            listenThread.IsBackground = true;
            listenThread.Start(listener);
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Close();
                listenThread.Join(5000);
                listener = null;
            }
        }

        private void Listen(object state)
        {
            HttpListener current = (HttpListener)state;
            try
            {
                while (true)
                {
                    ThreadPool.QueueUserWorkItem(Serve, current.GetContext());
                }
            }
            catch (Exception)
            {
                // Stop closed the listener.
            }
        }

        private void Serve(object state)
        {
            HttpListenerContext context = (HttpListenerContext)state;
            try
            {
                // Always 200: the client reads no body from an error status.
                string setCookie;
                byte[] bytes = new UTF8Encoding(false).GetBytes(Answer(context.Request, out setCookie));
                HttpListenerResponse response = context.Response;
                response.StatusCode = 200;
                response.ContentType = "text/xml; charset=UTF-8";
                response.ContentLength64 = bytes.Length;
                response.KeepAlive = false;
                if (setCookie != null)
                {
                    response.AddHeader("Set-Cookie", setCookie);
                }
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch (Exception)
            {
                // The client went away.
            }
        }

        private string Answer(HttpListenerRequest request, out string setCookie)
        {
            setCookie = null;
            lock (store.Lock)
            {
                try
                {
                    string servlet = request.Url.AbsolutePath.Trim('/');
                    Query query = new Query(request.RawUrl);
                    if (servlet == "Login")
                    {
                        return Login(query, out setCookie);
                    }
                    Account account = SessionAccount(request.Headers["Cookie"]);
                    return account == null ? Reply.Failure(NotLoggedInMessage) : servlets.Answer(servlet, account, query);
                }
                catch (ServerFailure failure)
                {
                    return Reply.Failure(failure.Message);
                }
                catch (Exception ex)
                {
                    return Reply.Failure("Server error: " + ex.Message);
                }
            }
        }

        // A plain name and password check (keepCookie and encrypted are not used). Success starts
        // a session and sets its cookie.
        private string Login(Query query, out string setCookie)
        {
            Account account = store.Find(query.Get("clientName"));
            ServerFailure.Require(account != null && account.Password == query.Get("clientPass"), "Wrong user name or password");
            string token = Guid.NewGuid().ToString("N");
            sessions[token] = account.Name;
            setCookie = SessionCookieName + "=" + token + "; Path=/";
            return Reply.Of("loggedinas", account.Name);
        }

        // The account of the live session named in the Cookie header, or null.
        private Account SessionAccount(string cookieHeader)
        {
            foreach (string part in (cookieHeader ?? "").Split(';', ','))
            {
                string[] nameValue = part.Split(new char[] { '=' }, 2);
                string user;
                if (nameValue.Length == 2 && nameValue[0].Trim() == SessionCookieName && sessions.TryGetValue(nameValue[1].Trim().Trim('"'), out user))
                {
                    return store.Find(user);
                }
            }
            return null;
        }
    }
}
