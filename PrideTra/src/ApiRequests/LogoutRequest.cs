/*
 * Ends the local session without a network round trip. The synchronous and the background path
 * each build an empty LogoutResponse, run DoPostResponseWork, which calls SessionData.EndSession,
 * and then return or publish that response.
 */
using PrideTra.ApiResponses;
using System.ComponentModel;
using System.Net;
namespace PrideTra.ApiRequests
{
    public class LogoutRequest : ApiBaseRequest
    {
        public const string ApiTag = "Logout";
        public const string ServletName = "Logout";

        public LogoutRequest(System.ComponentModel.RunWorkerCompletedEventHandler callbackFunction) : base(callbackFunction) { }

        protected override void AddArgumentKeys() { }

        public override string GetServletName()
        {
            return ServletName;
        }

        public override PrideTra.ApiResponses.ApiBaseResponse SendNonThreadedWebRequest()
        {
            LogoutResponse logoutResponse = new LogoutResponse();
            // Same steps as the background path, run on the caller's thread.
            this.DoPostResponseWork(logoutResponse);
            return logoutResponse;
        }

        protected override void DoCommunicationsWork(object sender, DoWorkEventArgs e)
        {
            LogoutResponse logoutResponse = new LogoutResponse();
            this.DoPostResponseWork(logoutResponse);
            // Setting e.Result makes the response reach the completion callback as
            // RunWorkerCompletedEventArgs.Result.
            e.Result = logoutResponse;
        }

        protected override PrideTra.ApiResponses.ApiBaseResponse GetApiResponse(System.Net.HttpWebResponse response)
        {
            return new LogoutResponse(response);
        }

        protected override void DoPostResponseWork(PrideTra.ApiResponses.ApiBaseResponse response)
        {
            // The response argument is ignored; ending the session is the only effect.
            PrideTra.SessionData.EndSession();
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }
    }
}
