/*
 * Counts a reply as successful when the root holds a loggedinas element. The stored value is the
 * element's outer XML with its tags, so even an element with no content counts.
 */
using System.Linq;
using System.Net;

namespace PrideTra.ApiResponses.SuccessBaseResponses {
    public abstract class SimpleSuccessAsLoggedInBaseResponse : ApiBaseResponse {
        public SimpleSuccessAsLoggedInBaseResponse(HttpWebResponse response) : base(response) {
        }

        protected override bool DetermineSuccess() {
            if( !xmlObjects.Keys.Contains("loggedinas") ) { return false; }

            string loggedInAsStr = xmlObjects["loggedinas"];

            if( loggedInAsStr != "" ) {
                return true;
            }
            else {
                return false;
            }
        }
    }
}
