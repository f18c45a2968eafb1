// A plain stand-in for the Internet Explorer host that the toolbar sits in. The real browser and
// its automation library cannot be had here, so this keeps only the members the toolbar calls:
// the window handle, Navigate, the current page's address and title, and the window state event.
// It renders nothing: Navigate only records the address as the current page.

namespace SHDocVw
{
    /// <summary>
    /// Raised when the browser window is shown, hidden, activated or deactivated. The flags hold
    /// the new state; the mask says which of the flags are valid.
    /// </summary>
    public delegate void DWebBrowserEvents2_WindowStateChangedEventHandler(uint dwWindowStateFlags, uint dwValidFlagsMask);

    /// <summary>
    /// Flags for Navigate's Flags argument that the toolbar uses.
    /// </summary>
    public enum BrowserNavConstants
    {
        navOpenInNewWindow = 0x1,
        navOpenInNewTab = 0x800
    }

    /// <summary>
    /// The browser window. The host sets HWND to the handle of the window that holds the toolbar,
    /// so dialogs can be owned by it and hotkeys can tell whether it is in front.
    /// </summary>
    public class InternetExplorer
    {
        private string locationURL = "";
        private string locationName = "";

        /// <summary>
        /// Handle of the browser's window; 0 until the host sets it.
        /// </summary>
        public int HWND { get; set; }

        /// <summary>
        /// Address of the current page; empty before the first Navigate.
        /// </summary>
        public string LocationURL
        {
            get { return locationURL; }
        }

        /// <summary>
        /// Title of the current page. Nothing is loaded, so the title is the address itself.
        /// </summary>
        public string LocationName
        {
            get { return locationName; }
        }

        public event DWebBrowserEvents2_WindowStateChangedEventHandler WindowStateChanged;

        /// <summary>
        /// Same shape as the real browser's Navigate. Every address, whatever the flags (a new tab
        /// or window included), becomes the current page, as there is only one page here;
        /// TargetFrameName, PostData and Headers are ignored.
        /// </summary>
        public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            this.locationURL = URL ?? "";
            this.locationName = this.locationURL;
        }

        /// <summary>
        /// The host calls this when its window changes state, as the real browser raises
        /// WindowStateChanged.
        /// </summary>
        public void RaiseWindowStateChanged(uint dwWindowStateFlags, uint dwValidFlagsMask)
        {
            if (WindowStateChanged != null)
            {
                WindowStateChanged(dwWindowStateFlags, dwValidFlagsMask);
            }
        }
    }
}
