/*
 * Base for requests to the "BuddyList" servlet: it supplies that servlet name and registers an
 * empty "action" key for subclass constructors to fill before sending.
 */
using System.ComponentModel;
using System.Collections.Generic;

namespace PrideTra.ApiRequests.BuddyListRequests {
    public abstract class BuddyListBaseRequest : ApiBaseRequest {
        public new const string ServletName = "BuddyList";

        public BuddyListBaseRequest(RunWorkerCompletedEventHandler callbackFunction) : base(callbackFunction) { }

        public override string GetServletName() {
            return ServletName;
        }

        protected override void AddArgumentKeys() {
            args.Add("action", new List<string>());
        }
    }
}
