using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.ComponentModel;

using SHDocVw;
using PrideTra;

namespace ToolbarWpf.Managers
{
    /// <summary>
    /// Class to manage hotkeys
    /// </summary>
    public partial class HotKeyManager
    {
        #region Members

        /// <summary>
        /// Returns the handle of the window the user is working in; compared against the browser's
        /// HWND so hotkeys only fire while the browser is in front.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        private static extern int GetForegroundWindow();

        /// <summary>
        /// Window state flag meaning the browser window is visible to the user; the state handler
        /// treats exactly this value, with no other bits set, as active.
        /// </summary>
        public const int OLECMDIDF_WINDOWSTATE_USERVISIBLE = 3;

        //The master manager
        private Toolbar.Managers.MasterManager masterManager;

        /// <summary>
        /// Timer used when you need to delay hotkey actions
        /// </summary>
        private System.Windows.Forms.Timer timer;
        /// <summary>
        /// Responsible for intercepting keys
        /// Uses low level keyboard hook
        /// I would use WinAPI hotkeys but those are brittle (especially if on a RDP session)
        /// </summary>
        private InterceptKeys interceptKeys;

        #region HotKeyStates
        /// <summary>
        /// Public switch kept alongside the stored setting; HandleKeyEvent checks only the setting
        /// EnableHotKeys.
        /// </summary>
        public bool hotKeysEnabled = true;  

        //keys
        private bool ctrlDown;
        /// <summary>
        /// Key state flags are set on key down and cleared on key up, so a combination is
        /// recognised only while every key in it is held.
        /// </summary>
        private bool shiftDown;

        //calbenia hot keys
        /// <summary>
        /// No key case sets loginKeyDown, so the login branch in HandleKeyEvent can only run if
        /// this flag is set elsewhere in the class.
        /// </summary>
        private bool loginKeyDown;
        private bool calbeniaCurrentKeyDown;
        private bool manageCalbeniasKeyDown;
        /// <summary>
        /// No key case sets sendCurrentKeyDown, so the send branch is reached only if this flag is
        /// set elsewhere in the class.
        /// </summary>
        private bool sendCurrentKeyDown;
        private bool randomKeyDown;
        private bool searchKeyDown;
        #endregion

        /// <summary>
        /// Determines whether Internet Explorer is the active window
        /// </summary>
        private bool isActive;

        /// <summary>
        /// Not raised anywhere in this file.
        /// </summary>
        public event EventHandler invokeHandler;
        #endregion

        #region Constructor
        /// <summary>
        /// Instantiates a new HotKeyManager
        /// </summary>
        /// <param name="masterManager">The master manager</param>
        public HotKeyManager(Toolbar.Managers.MasterManager masterManager)
        {
            this.masterManager = masterManager;
        }
        #endregion

        /// <summary>
        /// Sets up the HotKeyManager
        /// </summary>
        public void Setup()
        {
            //Sets up the window state changed event for Internet Explorer
            SetupWindowStateChangedEvent();

            // The hook must exist before the handlers are attached; Cleanup assumes Setup has run,
            // because interceptKeys is null until then.
            interceptKeys = new InterceptKeys();
            interceptKeys.Initialize();
            interceptKeys.KeyDown += new EventHandler<KeyEventArgs>(HookManager_KeyDown);
            interceptKeys.KeyUp += new EventHandler<KeyEventArgs>(HookManager_KeyUp);
        }

        /// <summary>
        /// Cleans up the HotKeyManager
        /// Unhooks the key intercepter
        /// </summary>
        public void Cleanup()
        {
            // Releases the keyboard hook; calling this before Setup throws because interceptKeys
            // is still null.
            interceptKeys.Cleanup();
        }
        #region Event Handling

        /// <summary>
        /// Called when the user has particular key released
        /// Determines if the HotKey was the active HotKey
        /// </summary>
        /// <param name="sender">The class that invoked event</param>
        /// <param name="e">The event arguments</param>
        private void HookManager_KeyUp(object sender, KeyEventArgs e)
        {
            HandleKeyEvent(sender, e, false);
        }

        /// <summary>
        /// Called when the user has particular key pressed
        /// Determines if the HotKey was the active HotKey
        /// </summary>
        /// <param name="sender">The class that invoked event</param>
        /// <param name="e">The event arguments</param>
        private void HookManager_KeyDown(object sender, KeyEventArgs e)
        {
            HandleKeyEvent(sender, e, true);
        }

        /// <summary>
        /// Resets every tracked key so a stale "down" state cannot trigger a hotkey after a dialog
        /// has taken focus and swallowed the key up events.
        /// </summary>
        private void ClearHotKeyStates()
        {
            ctrlDown = false;
            shiftDown = false;

            loginKeyDown = false;
            calbeniaCurrentKeyDown = false;
            manageCalbeniasKeyDown = false;
            sendCurrentKeyDown = false;
            randomKeyDown = false;
            searchKeyDown = false;
        }

        /// <summary>
        /// Determines if the key was the active HotKey and performs its action
        /// </summary>
        /// <param name="sender">The class that invoked event</param>
        /// <param name="e">The event arguments</param>
        /// <param name="keyDown">Denotes if the key was pressed down or released</param>
        private void HandleKeyEvent(object sender, KeyEventArgs e, bool keyDown)
        {
            //Sets the keystate for the particular key pressed
            switch (e.KeyCode)
            {
                // Key states are recorded before the enabled and foreground checks, so modifier
                // state stays accurate even while hotkeys are ignored.
                case System.Windows.Forms.Keys.ShiftKey:
                case System.Windows.Forms.Keys.LShiftKey:
                case System.Windows.Forms.Keys.RShiftKey:
                case System.Windows.Forms.Keys.Shift:
                    shiftDown = keyDown;
                    break;
                case System.Windows.Forms.Keys.ControlKey:
                case System.Windows.Forms.Keys.LControlKey:
                case System.Windows.Forms.Keys.RControlKey:
                case System.Windows.Forms.Keys.Control:
                    ctrlDown = keyDown;
                    break;
                case System.Windows.Forms.Keys.C:
                    calbeniaCurrentKeyDown = keyDown;
                    break;
                case System.Windows.Forms.Keys.M:
                    manageCalbeniasKeyDown = keyDown;
                    break;
                case System.Windows.Forms.Keys.Y:
                    randomKeyDown = keyDown;
                    break;
                case System.Windows.Forms.Keys.S:
                    searchKeyDown = keyDown;
                    break;
            }

            // Hotkeys disabled in user settings: key state is still tracked above, but no action
            // runs.
            if (!masterManager.UserSettingsManager.Settings.EnableHotKeys) return;
            //If there is no Internet Explorer or it is not the currently selected window, ignore.
            if (masterManager.WebBrowserManager.InternetExplorer == null || 
                masterManager.WebBrowserManager.InternetExplorer.HWND != GetForegroundWindow() ||
                !isActive) return;

            //Ctrl + Shift Button
            if (ctrlDown && shiftDown)
            {
                // Login is only offered while logged out; the branches below require a logged in
                // session, so one press never triggers both.
                if (loginKeyDown && SessionData.loggedIn == false)
                {
                    // Actions are deferred through a 10 ms WinForms timer instead of running
                    // inside the hook callback, so the dialog opens on the UI message loop after
                    // the hook returns. A pending timer is stopped before a new one replaces the
                    // field, so only the newest ticks, and its tick handler stops it.
                    if (timer != null) timer.Stop();
                    timer = new System.Windows.Forms.Timer();
                    timer.Interval = 10;
                    timer.Tick += new EventHandler(OpenLoginDialog);
                    timer.Start();
                }
                //If user is logged in
                if (SessionData.loggedIn)
                {
                    //Ctrl + Shift + C
                    if (calbeniaCurrentKeyDown)
                    {
                        // The else-if chain gives priority C, then M, send, Y, S if several action
                        // keys are held at once.
                        if (timer != null) timer.Stop();
                        timer = new System.Windows.Forms.Timer();
                        timer.Interval = 10;
                        timer.Tick += new EventHandler(OpenAddCalbeniaDialog);
                        timer.Start();
                    }
                    //Ctrl + Shift + M
                    else if (manageCalbeniasKeyDown)
                    {
                        if (timer != null) timer.Stop();
                        timer = new System.Windows.Forms.Timer();
                        timer.Interval = 10;
                        timer.Tick += new EventHandler(OpenManageCalbeniasWindow);
                        timer.Start();
                    }
                    else if (sendCurrentKeyDown)
                    {
                        if (timer != null) timer.Stop();
                        timer = new System.Windows.Forms.Timer();
                        timer.Interval = 10;
                        timer.Tick += new EventHandler(OpenSendDialog);
                        timer.Start();
                    }
                    //Ctrl + Shift + Y
                    else if (randomKeyDown)
                    {
                        // Runs at once with no timer; it only queues and sends a request and opens
                        // no window. The states are cleared so a held or repeated key sends once.
                        ClearHotKeyStates();
                        masterManager.AddGetRandomBookmarkRequest();
                        masterManager.SendRequests(null);
                    }
                    //Ctrl + Shift + S
                    else if (searchKeyDown)
                    {
                        if (timer != null) timer.Stop();
                        timer = new System.Windows.Forms.Timer();
                        timer.Interval = 10;
                        timer.Tick += new EventHandler(OpenSearchWindow);
                        timer.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the login dialog
        /// </summary>
        private void OpenLoginDialog(object sender, EventArgs e)
        {
            // States are cleared first because the modal dialog takes the key up events, which
            // would otherwise leave Ctrl and Shift marked as down.
            ClearHotKeyStates();
            // Stopped before ShowDialog, since the timer would keep ticking while the modal dialog
            // blocks and open more dialogs.
            timer.Stop();

            Toolbar.LoginDialog dialog = new Toolbar.LoginDialog(masterManager);
            dialog.ShowDialog();
        }
        
        /// <summary>
        /// Opens the manage calbenias window
        /// </summary>
        private void OpenManageCalbeniasWindow(object sender, EventArgs e)
        {
            ClearHotKeyStates();
            timer.Stop();

            masterManager.ManageCalbenias();
        }

        /// <summary>
        /// Opens the add calbenia dialog
        /// </summary>
        private void OpenAddCalbeniaDialog(object sender, EventArgs e)
        {
            ClearHotKeyStates();
            timer.Stop();

            Toolbar.Dialogs.AddCalbeniaDialog dialog = new Toolbar.Dialogs.AddCalbeniaDialog(masterManager);
            // Owning the dialog by the browser HWND keeps it in front of the browser window.
            dialog.ShowDialog(new WindowWrapper(new IntPtr(masterManager.WebBrowserManager.InternetExplorer.HWND)));
        }

        /// <summary>
        /// Opens the send dialog
        /// </summary>
        private void OpenSendDialog(object sender, EventArgs e)
        {
            ClearHotKeyStates();
            timer.Stop();

            Toolbar.Dialogs.SendDialog dialog = new Toolbar.Dialogs.SendDialog(masterManager);
            dialog.ShowDialog(new WindowWrapper(new IntPtr(masterManager.WebBrowserManager.InternetExplorer.HWND))); 
        }

        private void OpenSearchWindow(object sender, EventArgs e)
        {
            // Unlike the other handlers, states are cleared at the end, because Show is not modal
            // and returns at once.
            timer.Stop();

            // If the search database is still being rebuilt, the hotkey does nothing.
            if (masterManager.SearchManager.IsReady)
            {
                // The window is created once and then reused; closing only hides it (see
                // searchWindow_Closing).
                if (masterManager.SearchManager.SearchWindow == null)
                {
                    masterManager.SearchManager.SearchWindow = new Windows.CalbeniaSearchWindow(masterManager);
                    masterManager.SearchManager.SearchWindow.Closing += new System.ComponentModel.CancelEventHandler(searchWindow_Closing);
                    masterManager.SearchManager.SearchWindow.Show();   
                }

                masterManager.SearchManager.SearchWindow.Visibility = Visibility.Visible;
            }

            ClearHotKeyStates();
        }

        /// <summary>
        /// Cancels the close so the single search window instance survives and can be shown again
        /// by the hotkey.
        /// </summary>
        private void searchWindow_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            masterManager.SearchManager.SearchWindow.Visibility = Visibility.Hidden;
            ClearHotKeyStates();
        }

        /// <summary>
        /// Determines if Internet Explorer is active
        /// </summary>
        private void InternetExplorer_WindowStateChanged(uint dwWindowStateFlags, uint dwValidFlagsMask)
        {
            // Exact equality: any extra flag bits make the browser count as inactive.
            isActive = (dwWindowStateFlags == OLECMDIDF_WINDOWSTATE_USERVISIBLE);

            // Hides the search window when the browser loses visibility; the Closing handler turns
            // this Close into a hide.
            if (!isActive && masterManager.SearchManager.SearchWindow != null)
            {
                masterManager.SearchManager.SearchWindow.Close();
            }
            
            ClearHotKeyStates();
        }
        #endregion
    }
}
