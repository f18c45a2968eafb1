using System;

using SHDocVw;

namespace ToolbarWpf.Managers
{
    /// <summary>
    /// The part of HotKeyManager that follows the browser window and opens the search window from
    /// the toolbar's menu.
    /// </summary>
    public partial class HotKeyManager
    {
        /// <summary>
        /// The browser tells through WindowStateChanged whether its window is the one the user
        /// sees; hotkeys work only while it is.
        /// </summary>
        private void SetupWindowStateChangedEvent()
        {
            InternetExplorer internetExplorer = masterManager.WebBrowserManager.InternetExplorer;
            if (internetExplorer == null) return;

            internetExplorer.WindowStateChanged += new DWebBrowserEvents2_WindowStateChangedEventHandler(InternetExplorer_WindowStateChanged);
        }

        /// <summary>
        /// Opens the search window as Ctrl + Shift + S does, through the same deferred handler.
        /// </summary>
        public void ShowSearchWindow()
        {
            timer = new System.Windows.Forms.Timer();
            timer.Interval = 10;
            timer.Tick += new EventHandler(OpenSearchWindow);
            timer.Start();
        }
    }
}
