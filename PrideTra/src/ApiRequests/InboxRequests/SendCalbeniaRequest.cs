/*
 * Builds a request to the Inbox servlet with action "send" that passes one buddies string under
 * "name", plus a link's name, URL and description. AddArgumentKeys declares the five argument
 * lists, the constructor appends one value to each, and GetApiResponse wraps the HTTP reply in a
 * SendCalbeniaResponse.
 */
using System.ComponentModel;
using System.Net;
using PrideTra.ApiResponses;
using PrideTra.ApiResponses.InboxRequests;

namespace PrideTra.ApiRequests.InboxRequests
{
    /// <summary>
    /// A request to the Inbox servlet which sends a link to the given buddies
    /// </summary>
    public class SendCalbeniaRequest : ApiBaseRequest
    {
        /// <summary>
        /// Tag shared with SendCalbeniaResponse.
        /// </summary>
        public const string ApiTag = "SendCalbenia";

        public const string ServletName = "Inbox";

        public SendCalbeniaRequest(string buddies, string linkName, string linkURL, string linkDescription, 
                                    RunWorkerCompletedEventHandler callbackFunction)
            : base(callbackFunction)
        {
            // Each indexer here needs its key declared in AddArgumentKeys; a key missing there
            // makes the Dictionary indexer throw KeyNotFoundException.
            args["action"].Add("send");
            // All buddies go in as the one string given, not split into separate values.
            args["name"].Add(buddies);
            args["linkname"].Add(linkName);
            args["linkurl"].Add(linkURL);
            args["linkdesc"].Add(linkDescription);
        }

        protected override void AddArgumentKeys()
        {
            args.Add("action", new System.Collections.Generic.List<string>());
            args.Add("name", new System.Collections.Generic.List<string>());
            args.Add("linkname", new System.Collections.Generic.List<string>());
            args.Add("linkurl", new System.Collections.Generic.List<string>());
            args.Add("linkdesc", new System.Collections.Generic.List<string>());
        }

        public override string GetServletName()
        {
            return ServletName;
        }

        protected override ApiBaseResponse GetApiResponse(HttpWebResponse response)
        {
            return new SendCalbeniaResponse(response);
        }

        public override string GetApiTag()
        {
            return ApiTag;
        }


        
    }
}
