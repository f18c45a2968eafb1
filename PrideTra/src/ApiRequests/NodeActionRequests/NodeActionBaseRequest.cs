/*
 * Base for NodeAction servlet requests. ShouldResendRequest compares against this ServletName, so
 * any failed NodeAction call made while logged in is resent once after a new login.
 */
using System.ComponentModel;
using PrideTra.ApiResponses;


namespace PrideTra.ApiRequests.NodeActionRequests {
    public abstract class NodeActionBaseRequest : ApiBaseRequest {
        public new const string ServletName = "NodeAction";

        public NodeActionBaseRequest(RunWorkerCompletedEventHandler callbackFunction) : base(callbackFunction) { }

        protected override void AddArgumentKeys() {
            args.Add("action", new System.Collections.Generic.List<string>());
        }

        public override string GetServletName() {
            return ServletName;
        }
    }
}
