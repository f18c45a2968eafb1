/*
 * Sends login credentials to the Login servlet and, on a successful reply, starts a new session
 * from the reply's cookies and copies the sent name and password onto the LoginResponse. The
 * constructor also keeps the name and password in public fields, and the request object itself is
 * handed to SessionData.StartNewSession. ResendLogin can later run the same request again on a
 * fresh background worker.
 */
using PrideTra.ApiResponses;
using System.Collections.Generic;
using System.Net;
namespace PrideTra.ApiRequests
{
    public class LoginRequest : ApiBaseRequest
    {
        public const string ApiTag = "Login";
        public const string ServletName = "Login";
        public string clientName = "";
        public string clientPass = "";

        /// <summary>
        /// Leaves every argument list unfilled and the callback null; DoPostResponseWork reads the
        /// first entry of the name and password lists, so a successful reply needs the values the
        /// other constructor supplies.
        /// </summary>
        public LoginRequest() : base(null) { }

        public LoginRequest(string clientName, string clientPass, string keepCookie, string encrypted,
         System.ComponentModel.RunWorkerCompletedEventHandler callbackFunction) : base(callbackFunction)
        {
            args["clientName"].Add(clientName);
            args["clientPass"].Add(clientPass);
            args["keepCookie"].Add(keepCookie);
            args["encrypted"].Add(encrypted);
            this.clientName = clientName;
            this.clientPass = clientPass;
        }

        protected override void AddArgumentKeys()
        {
            args.Add("clientName", new System.Collections.Generic.List<string>());
            args.Add("clientPass", new System.Collections.Generic.List<string>());
            args.Add("keepCookie", new System.Collections.Generic.List<string>());
            args.Add("encrypted", new System.Collections.Generic.List<string>());
        }

        public override string GetServletName()
        {
            return ServletName;
        }

        protected override PrideTra.ApiResponses.ApiBaseResponse GetApiResponse(System.Net.HttpWebResponse response)
        {
            return new LoginResponse(response);
        }

        protected override void DoPostResponseWork(PrideTra.ApiResponses.ApiBaseResponse response)
        {
            // The cast runs before the success check, so the response must be a LoginResponse,
            // which GetApiResponse provides.
            LoginResponse loginResponse = (LoginResponse)response;
            if (!response.wasSuccessful)
            {
                return;
            }
            // A failed login returns above without touching the session or these fields; on
            // success the session starts first and the credentials are copied afterwards.
            SessionData.StartNewSession(this, loginResponse.httpWebResponse.Cookies);
            loginResponse.clientName = args["clientName"][0];
            loginResponse.clientPass = args["clientPass"][0];
        }

        public void ResendLogin(System.ComponentModel.RunWorkerCompletedEventHandler callbackFunction)
        {
            // Each call replaces the shared worker field with a new BackgroundWorker; args is not
            // touched, so the values set at construction remain, and callbackFunction must not be
            // null because its Invoke is subscribed to RunWorkerCompleted.
            communicationsWorker = new System.ComponentModel.BackgroundWorker();
            communicationsWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(DoCommunicationsWork);
            communicationsWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(callbackFunction.Invoke);
            communicationsWorker.RunWorkerAsync();
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
