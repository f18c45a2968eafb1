/*
 * Entry point: Main builds the App, sets Window1.xaml as its startup window, then runs it.
 */
using System;
using System.Windows;

namespace SearchModule {
    public class App : Application
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            this.StartupUri = new System.Uri("Window1.xaml", System.UriKind.Relative);
        }
        
        [System.STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static void Main() {
            SearchModule.App app = new SearchModule.App();
            // StartupUri must be set before Run shows a window.
            app.InitializeComponent();
            app.Run();
        }
    }
}
