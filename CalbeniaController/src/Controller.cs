/*
 * Wires the three managers together and runs the shared request queue, either on the calling
 * thread or on a BackgroundWorker. The error and response managers are built first because the
 * request manager receives both, and all three instances are shared for the controller's lifetime.
 * Each run resets errors, responses and error subscribers, subscribes the caller's error handler,
 * and then drains the queue that callers filled through RequestManager beforehand.
 */
using System;
using System.Collections.Generic;
using PrideTra.Logging;
using System.ComponentModel;
using PrideTra.ApiRequests;
using PrideTra.ApiResponses;



namespace CalbeniaController
{
    public class Controller
    {
        private ErrorReportManager errorReportManager;
        private RequestManager requestManager;
        private ResponseManager responseManager;

        private object locker = new object();

        private BackgroundWorker backgroundWorker;


        public Controller()
        {
            errorReportManager = new ErrorReportManager();
            responseManager = new ResponseManager(errorReportManager);
            requestManager = new RequestManager(responseManager, errorReportManager);
        }

        public RequestManager RequestManager
        {
            get
            {
                return requestManager;
            }
        }

        public ResponseManager ResponseManager
        {
            get
            {
                return responseManager;
            }
        }

        public ErrorReportManager ErrorReportManager
        {
            get
            {
                return errorReportManager;
            }
        }

        /// <summary>
        /// Bypasses the queue: the request is sent at once on the calling thread, and its response
        /// goes straight back to the caller without being passed to ResponseManager.
        /// </summary>
        public ApiBaseResponse SendSingleRequest(ApiBaseRequest request)
        {
            return request.SendNonThreadedWebRequest();
        }

        public void SendRequestsNonThreaded(EventHandler ErrorHandler, EventHandler GuiUpdateHandler)
        {
            errorReportManager.Reset();
            responseManager.Reset();

            if (ErrorHandler != null)
            {
                errorReportManager.errorHandler += ErrorHandler;
            }

            //this request specifically gets done when the gui calls up the controller so send it non-threaded
            this.RequestManager.SendRequests();
            if (GuiUpdateHandler != null)
            {
                // Runs after the queue is drained or stopped by an error, with a null sender and
                // null args, so its arguments do not say which of the two happened.
                GuiUpdateHandler.Invoke(null, null);
            }
        }

        public void SendRequests(EventHandler ErrorHandler, EventHandler GuiUpdateHandler, EventHandler CodeCallback)
        {
            // Both handlers go to the list overload, which skips any that are null.
            List<EventHandler> eventHandlers = new List<EventHandler>(new EventHandler[] { GuiUpdateHandler, CodeCallback });
            SendRequests(ErrorHandler, eventHandlers);
        }
        public void SendRequests(EventHandler ErrorHandler, List<EventHandler> eventHandlers)
        {
            errorReportManager.Reset();
            responseManager.Reset();
            // A new worker is created for each run, so completion handlers attached in earlier
            // runs stay on the old worker and do not fire again.
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);

            if(ErrorHandler != null) {
                errorReportManager.errorHandler += ErrorHandler;
            }

            foreach(EventHandler eventHandler in eventHandlers){
                if (eventHandler != null)
                {
                    // Each handler gets the worker as sender and its RunWorkerCompletedEventArgs
                    // as args. When the run is started from a UI thread, BackgroundWorker raises
                    // this on that thread. eventHandlers itself must not be null.
                    backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(eventHandler.Invoke);
                }
            }
            backgroundWorker.RunWorkerAsync();
        }

        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            requestManager.SendRequests();
        }
    }
}
