/*
 * Holds the login reply; clientName and clientPass stay empty until
 * LoginRequest.DoPostResponseWork copies them in after a successful login.
 */
using PrideTra.ApiResponses.SuccessBaseResponses;
using System.Net;
using System.Windows.Forms;
namespace PrideTra.ApiResponses
{
    public class LoginResponse : SimpleSuccessAsLoggedInBaseResponse
    {
        public const string ApiTag = "Login";
        public string clientName = "";
        public string clientPass = "";

        public LoginResponse(System.Net.HttpWebResponse response) : base(response)
        {
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }

        protected override void UpdateSessionData()
        {
            // This override passes the reply's cookies to SessionData.UpdateCookies.
            SessionData.UpdateCookies(httpWebResponse.Cookies);
        }
    }
}
