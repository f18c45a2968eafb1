using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using SHDocVw;
using Toolbar.Managers;

namespace ToolbarWpf
{
    /// <summary>
    /// The toolbar, and the start of it all: the host creates it with the browser it sits in. It
    /// makes the MasterManager, which sets the managers going, and once shown it logs in again
    /// if the user chose "Keep me logged in".
    /// </summary>
    public partial class ToolbarUserControl : UserControl
    {
        private MasterManager masterManager;

        public ToolbarUserControl(InternetExplorer internetExplorer)
        {
            InitializeComponent();

            masterManager = new MasterManager(this, internetExplorer);
            masterManager.Setup();

            this.Loaded += new RoutedEventHandler(ToolbarUserControl_Loaded);
            // The keyboard hook is released when the toolbar's thread shuts down.
            this.Dispatcher.ShutdownStarted += new EventHandler(Dispatcher_ShutdownStarted);
        }

        /// <summary>
        /// Loaded can come again when the toolbar is moved, so this runs once. The kept login is
        /// sent after the toolbar has been drawn.
        /// </summary>
        private void ToolbarUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(ToolbarUserControl_Loaded);
            this.Dispatcher.BeginInvoke(new Action(masterManager.LoginAtStart), DispatcherPriority.ApplicationIdle);
        }

        private void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            masterManager.Cleanup();
        }

        #region Buttons

        private void MenuButtonAddCalbeniaButton_Click(object sender, RoutedEventArgs e)
        {
            masterManager.ShowAddCalbeniaDialog();
        }

        private void MenuButtonSendCalbeniaButton_Click(object sender, RoutedEventArgs e)
        {
            masterManager.ShowSendDialog();
        }

        private void MenuButtonRandomCalbeniaButton_Click(object sender, RoutedEventArgs e)
        {
            masterManager.VisitRandomCalbenia();
        }

        #endregion Buttons

        #region Calbenias Menu

        private void MenuItemConfirmPendingBuddyRequests_Click(object sender, RoutedEventArgs e)
        {
            masterManager.ConfirmPendingBuddyRequests();
        }

        private void MenuItemConfirmPendingFolderInvites_Click(object sender, RoutedEventArgs e)
        {
            masterManager.ConfirmPendingFolderInvites();
        }

        #endregion Calbenias Menu

        #region Main Menu

        private void MenuItemLogin_Click(object sender, RoutedEventArgs e)
        {
            masterManager.ShowLoginDialog();
        }

        private void MenuItemRegister_Click(object sender, RoutedEventArgs e)
        {
            masterManager.Register();
        }

        private void MenuItemManageCalbenias_Click(object sender, RoutedEventArgs e)
        {
            masterManager.ManageCalbenias();
        }

        private void MenuItemManageBuddies_Click(object sender, RoutedEventArgs e)
        {
            masterManager.OpenSitePage("managebuddies");
        }

        private void MenuItemSearchCalbenias_Click(object sender, RoutedEventArgs e)
        {
            masterManager.ShowSearchWindow();
        }

        private void MenuItemCalbeniaPreferences_Click(object sender, RoutedEventArgs e)
        {
            masterManager.OpenSitePage("preferences");
        }

        private void MenuItemRefreshCalbenias_Click(object sender, RoutedEventArgs e)
        {
            masterManager.RefreshCalbenias();
        }

        private void MenuItemImportFromFile_Click(object sender, RoutedEventArgs e)
        {
            masterManager.OpenSitePage("import");
        }

        private void MenuItemEasyImport_Click(object sender, RoutedEventArgs e)
        {
            masterManager.OpenSitePage("easyimport");
        }

        private void MenuItemExportToFile_Click(object sender, RoutedEventArgs e)
        {
            masterManager.OpenSitePage("export");
        }

        private void MenuItemCalbeniaHomepage_Click(object sender, RoutedEventArgs e)
        {
            masterManager.OpenSitePage("home");
        }

        private void MenuItemAboutCalbenia_Click(object sender, RoutedEventArgs e)
        {
            masterManager.OpenSitePage("about");
        }

        private void MenuItemLogout_Click(object sender, RoutedEventArgs e)
        {
            masterManager.Logout();
        }

        #endregion Main Menu
    }
}
