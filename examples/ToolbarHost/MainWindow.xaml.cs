using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using SHDocVw;
using ToolbarWpf;
using ToolbarWpf.Managers;

namespace ToolbarHost
{
    /// <summary>
    /// Does the browser's part: makes the stand-in browser, puts the toolbar at the top of the
    /// window and tells the browser its window handle and whether the window can be seen.
    /// </summary>
    public partial class MainWindow : Window
    {
        private InternetExplorer internetExplorer;

        public MainWindow()
        {
            InitializeComponent();

            internetExplorer = new InternetExplorer();

            ToolbarUserControl toolbar = new ToolbarUserControl(internetExplorer);
            DockPanel.SetDock(toolbar, Dock.Top);
            BrowserPanel.Children.Add(toolbar);

            SourceInitialized += delegate
            {
                internetExplorer.HWND = new WindowInteropHelper(this).Handle.ToInt32();
            };
            ContentRendered += delegate { ReportWindowState(); };
            StateChanged += delegate { ReportWindowState(); };
        }

        /// <summary>
        /// Visible while shown, not visible while minimized.
        /// </summary>
        private void ReportWindowState()
        {
            uint userVisible = HotKeyManager.OLECMDIDF_WINDOWSTATE_USERVISIBLE;
            uint flags = (WindowState == WindowState.Minimized) ? 0 : userVisible;
            internetExplorer.RaiseWindowStateChanged(flags, userVisible);
        }
    }
}
