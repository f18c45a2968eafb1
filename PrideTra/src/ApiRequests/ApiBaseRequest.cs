/*
 * Builds, sends and retries HTTP GET calls to the server. The constructor adds agent=ext and then
 * calls the subclass's AddArgumentKeys; the subclass constructor then fills in the values.
 * BuildRequestString turns Globals.Host, the servlet name and args into a query URL.
 * SendRequestAndGetWebResponse sends that URL with the session cookies, and the subclass's
 * GetApiResponse wraps the reply. SendThreadedWebRequest does this on a BackgroundWorker and
 * passes the response to callbackFunction as e.Result, while SendNonThreadedWebRequest returns it
 * directly; both log in again through SessionData.loginRequest and resend once when
 * ShouldResendRequest says so.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using PrideTra.ApiResponses;
using PrideTra.ApiRequests.NodeActionRequests;
using PrideTra;


namespace PrideTra.ApiRequests {
    /// <summary>
    /// Subclasses hide the ApiTag and ServletName constants with new, and a const cannot be
    /// overridden, so the base code reads them only through GetApiTag and GetServletName.
    /// </summary>
    public abstract class ApiBaseRequest : Object {
        public const string ApiTag = "Base";
        public const string ServletName = "Base";

        /// <summary>
        /// A new worker is made on every SendThreadedWebRequest call, so this field holds only the
        /// latest one.
        /// </summary>
        protected BackgroundWorker communicationsWorker;
        /// <summary>
        /// Maps each query key to its values. A key with several values is written once per value,
        /// as key=v1&amp;key=v2. The field is public, so callers can change it before sending.
        /// </summary>
        public Dictionary<string, List<string>> args;
        public RunWorkerCompletedEventHandler callbackFunction;



        public abstract string GetApiTag();
        protected abstract void AddArgumentKeys();
        public abstract string GetServletName();
        /// <summary>
        /// Must accept null, because SendRequestAndGetWebResponse returns null on any failure.
        /// </summary>
        protected abstract ApiBaseResponse GetApiResponse(HttpWebResponse response);

        /// <summary>
        /// args always starts with agent=ext, so every request sends that pair unless args is
        /// changed later.
        /// </summary>
        public ApiBaseRequest(RunWorkerCompletedEventHandler callbackFunction) {
            this.callbackFunction = callbackFunction;

            args = new Dictionary<string, List<string>>();
            args.Add("agent", new List<string>());
            args["agent"].Add("ext");

            // This virtual call runs before the subclass constructor body. The subclass
            // constructor can therefore index its own keys with args[key], but an override cannot
            // rely on fields that the subclass constructor sets.
            AddArgumentKeys();
        }

        /// <summary>
        /// Returns host/servletName plus a query of percent-encoded values. Keys whose values are
        /// all blank after trimming are skipped. For example, agent=["ext"] and linkID=["12"],
        /// enumerated in that order, give host/Servlet?agent=ext&amp;linkID=12.
        /// </summary>
        public string BuildRequestString(string host, string servletName) {
            string requestString = host + "/" + servletName;

            if( args.Count == 0 ) { return requestString; }

            //Look for atleast 1 non-empty string, if none found return the bare URL
            bool foundNonEmptyValue = false;
            // Because the constructor puts "ext" under agent, this scan finds a value unless args
            // was changed. The break leaves only the inner loop, so the outer loop still visits
            // every key.
            for( int i = 0; i < args.Count; i++ ) {
                for( int j = 0; j < args.ElementAt(i).Value.Count; j++ ) {
                    if( args.ElementAt(i).Value[j] != "" ) {
                        foundNonEmptyValue = true;
                        break;
                    }
                }
            }
            // Here only exact empty strings count as missing; the loop below also treats
            // whitespace-only values as blank.
            if( !foundNonEmptyValue ) { return requestString; }

            //Start the arg portion of the request string
            requestString += "?";

            // ElementAt walks the dictionary from its start on each call, so keys are visited in
            // the dictionary's enumeration order.
            for( int argKeyIndex = 0; argKeyIndex < args.Count; argKeyIndex++ ) {
                KeyValuePair<string, List<string>> argKeyPair = args.ElementAt(argKeyIndex);

                //Continue if there is no value to write
                //  where no value is denoted as either an empty string or a string with only whitespace characters
                bool foundNonBlankValue = false;
                // One non-blank value is enough to write the key, and then every value of that key
                // is written, blank ones included.
                for( int i = 0; i < argKeyPair.Value.Count; i++ ) {
                    if( argKeyPair.Value[i].Trim() != "" ) {
                        foundNonBlankValue = true;
                    }
                }
                if( !foundNonBlankValue ) {
                    continue;
                }

                //Append each request arg->values pair for this entry
                for( int valueIndex = 0; valueIndex < argKeyPair.Value.Count; valueIndex++ ) {
                    requestString += argKeyPair.Key;
                    requestString += "=";
                    
                    requestString += EncodeURIComponent(argKeyPair.Value[valueIndex]);
                    
                    //If there is a next arg
                    if( argKeyIndex + 1 < args.Count || valueIndex + 1 < argKeyPair.Value.Count ) {
                        requestString += "&";
                    }
                }
            }

            return requestString;
        }


        /// <summary>
        /// Replaces each listed character with % and its code in hex. Every other character,
        /// including letters, digits, '.', '-', '*' and non-ASCII text, is appended unchanged.
        /// </summary>
        private static string EncodeURIComponent(string s) {
            string encoded = "";
            for( int i = 0; i < s.Length; i++ ) {
                switch (s[i]) {
                    case ' ':
                    case '\"':
                    case '#':
                    case '$':
                    case '%':
                    case '&':
                    case '+':
                    case ',':
                    case '/':
                    case ':':
                    case ';':
                    case '<':
                    case '=':
                    case '>':
                    case '?':
                    case '@':
                    case '[':
                    case '\\':
                    case ']':
                    case '^':
                    case '`':
                    case '{':
                    case '|':
                    case '}':
                    case '~':
                        // Convert.ToString with base 16 gives lowercase hex without padding. Every
                        // listed character is at least 0x20, so each escape has two digits: a
                        // space gives %20 and '?' gives %3f.
                        encoded += "%" + Convert.ToString( Convert.ToUInt32(s[i]), 16);
                        break;
                    default:
                        encoded += s[i];
                        break;
                }
            }

            return encoded;
        }

        /// <summary>
        /// Returns at once. BackgroundWorker raises RunWorkerCompleted on the synchronization
        /// context captured by RunWorkerAsync, such as the UI thread when this is called from a
        /// form.
        /// </summary>
        public void SendThreadedWebRequest() {
            communicationsWorker = new BackgroundWorker();
            communicationsWorker.WorkerSupportsCancellation = true;
            // BackgroundWorker catches any exception thrown in DoCommunicationsWork and reports it
            // in e.Error; reading e.Result in the callback then throws.
            communicationsWorker.DoWork += new DoWorkEventHandler(DoCommunicationsWork);
            communicationsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(callbackFunction.Invoke);

            communicationsWorker.RunWorkerAsync();
        }

        /*
         * This is a special case function to be used by startup to not have to create worker.
         */
        public virtual ApiBaseResponse SendNonThreadedWebRequest() {
            // Runs on the calling thread and blocks until the server answers or the request fails.
            ApiBaseResponse resp = GetApiResponse( SendRequestAndGetWebResponse() );
            // A null web response means SendRequestAndGetWebResponse caught an exception. Only
            // this path writes a message into responseString; the threaded path leaves it empty.
            if( resp.httpWebResponse == null ) {
                resp.responseString = "Fatal Error: Communication error with the server";
            }

            // The hook also runs on a response that is about to be resent, so when a retry happens
            // it runs twice.
            DoPostResponseWork(resp);

            if( ShouldResendRequest(resp) ) {
                Console.WriteLine("Non-threaded timeout detected");
                
                // For a relogin, we don't need to use the callback function
                SessionData.loginRequest.SendNonThreadedWebRequest();

                // The login request's own response is discarded; the resend reads whatever cookies
                // SessionData holds at that moment.
                resp = GetApiResponse( SendRequestAndGetWebResponse() );
                DoPostResponseWork(resp);

                //Never try to relogin anything beyond the second time
            }

            return resp;
        }

        /// <summary>
        /// Returns null on any exception, including a bad URL and the WebException that GetResponse
        /// throws both for error status codes and for network failures.
        /// </summary>
        private HttpWebResponse SendRequestAndGetWebResponse() {
            try {
                string requestString = BuildRequestString(Globals.Host, GetServletName());
             
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(requestString);
                request.UserAgent = "IE Plugin 3.5.2";
                // Each request gets a fresh container seeded from SessionData. Cookies the server
                // returns land in this container and in the response's Cookies collection.
                request.CookieContainer = new CookieContainer();
                if( SessionData.GetCookies() != null && SessionData.GetCookies().Count > 0 ) {
                    request.CookieContainer.Add( SessionData.GetCookies() );
                }
            
                return (HttpWebResponse)request.GetResponse();
            }
            catch( Exception ) {
                return null;
            }
        }


        /// <summary>
        /// Runs on a thread-pool thread, so it must not touch form controls. The completed event
        /// hands its resp to callbackFunction as e.Result.
        /// </summary>
        protected virtual void DoCommunicationsWork(object sender, DoWorkEventArgs e) {
            ApiBaseResponse resp = GetApiResponse( SendRequestAndGetWebResponse() );
            DoPostResponseWork(resp);

            if( ShouldResendRequest(resp) ) {
                // The new login is sent synchronously on this worker thread, not through a second
                // worker.
                SessionData.loginRequest.SendNonThreadedWebRequest();

                resp = GetApiResponse( SendRequestAndGetWebResponse() );
                DoPostResponseWork(resp);

                //Never try to relogin anything beyond the second time
            }

            e.Result = resp;
        }

        /// <summary>
        /// True only when all of these hold: the response failed, it is not the Login reply,
        /// SessionData says the user is logged in, and either the reply carried the not-logged-in
        /// message or the request went to the NodeAction servlet. Example: a NodeAction call that
        /// gets a null web response while logged in is resent, but the same failure on
        /// GetTop10Bookmarks is not, because its notLoggedInError stays false.
        /// </summary>
        protected bool ShouldResendRequest(ApiBaseResponse response) {
            //So, we don't resend login requests, that is dumb, you would think we would since it is not successful
            if( !response.wasSuccessful && response.GetApiTag() != "Login" && SessionData.loggedIn ) {
                //The only servlets that can notLoggedIn is the catch-all servlet
                //  and NodeAction servlet - both of which we want to resend
                if( response.notLoggedInError || GetServletName() == NodeActionBaseRequest.ServletName ) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Override to act on each response. It is called for the first try and for the resend
        /// alike, on the worker thread in the threaded path.
        /// </summary>
        protected virtual void DoPostResponseWork(ApiBaseResponse response) {}

    }
}
