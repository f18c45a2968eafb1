/*
 * Shared base for ShareFolder requests: it fixes the servlet name and registers the "action" key,
 * and each subclass supplies the action value, the response type and the tag.
 */
using PrideTra.ApiResponses;
using System.Collections.Generic;
namespace PrideTra.ApiRequests.ShareFolderRequests
{
    public abstract class ShareFolderBaseRequest : ApiBaseRequest
    {
        public const string ServletName = "ShareFolder";

        public ShareFolderBaseRequest(System.ComponentModel.RunWorkerCompletedEventHandler callbackFunction) : base(callbackFunction) { }

        protected override void AddArgumentKeys()
        {
            args.Add("action", new System.Collections.Generic.List<string>());
        }

        public override string GetServletName()
        {
            return ServletName;
        }
    }
}
