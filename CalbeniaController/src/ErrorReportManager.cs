/*
 * Holds the outcome of the current run: a flag and message taken from a failed response, plus the
 * subscribers to notify. Reset clears all three, so handlers have to be subscribed again for every
 * run, which Controller does.
 */
using System;
using PrideTra.Logging;
using PrideTra.ApiResponses;

namespace CalbeniaController
{
    public class ErrorReportManager
    {
        private bool errorDetected;
        private string errorMessage;

        private EventHandler _errorHandler;

        public event EventHandler errorHandler
        {
            add
            {
                lock (this)
                {
                    _errorHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    _errorHandler -= value;
                }
            }
        }

        public ErrorReportManager()
        {
            Reset();
        }

        public void Reset()
        {
            errorDetected = false;
            errorMessage = "";
            lock (this)
            {
                _errorHandler = null;
            }
        }

        public bool ErrorDetected
        {
            get
            {
                return errorDetected;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
        }

        public void SetError(ApiBaseResponse response)
        {
            errorDetected = true;
            // A not-logged-in failure gets a fixed message instead of the server's response text.
            if (response.notLoggedInError)
            {
                errorMessage = "Not Logged In Error";

            }
            else
            {
                errorMessage = response.responseString;
            }
        }

        public void TriggerErrorHandler()
        {
            // Read once, so a Reset on the screen thread cannot null it between the check and the
            // call.
            EventHandler handler = _errorHandler;
            if (handler != null)
            {
                // Subscribers receive the error message as the sender argument and null event
                // args. Nothing is logged when no one is subscribed.
                handler(errorMessage, null);
                Logger.LogMessage("ERROR - " + errorMessage);
            }
        }
    }
}
