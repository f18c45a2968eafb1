/*
 * Represents the logout reply, which always counts as successful. The parameterless constructor
 * builds one without an HTTP response and sets wasSuccessful directly.
 */
using System.Net;

namespace PrideTra.ApiResponses
{
    /// <summary>
    /// The logout response is always successful and ends the current session.
    /// </summary>
    public class LogoutResponse : ApiBaseResponse
    {
        public const string ApiTag = "Logout";

        public LogoutResponse(HttpWebResponse response)
            : base(response)
        {}

        public LogoutResponse() : base(null)
        {
            this.wasSuccessful = true;
        }

        protected override bool DetermineSuccess()
        {
            return true;
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }


        protected override void UpdateSessionData()
        {
            // Clears login state, cookies and user data, then raises DataChanged.
            SessionData.EndSession();
        }

        
    }
}
