using PrideTra;
using SHDocVw;

namespace Toolbar.Managers
{
    /// <summary>
    /// Opens pages in the browser the toolbar sits in.
    /// </summary>
    public class WebBrowserManager
    {
        private InternetExplorer internetExplorer;

        public WebBrowserManager(InternetExplorer internetExplorer)
        {
            this.internetExplorer = internetExplorer;
        }

        /// <summary>
        /// The browser the toolbar sits in.
        /// </summary>
        public InternetExplorer InternetExplorer
        {
            get { return internetExplorer; }
        }

        public void NavigateToUrl(string url)
        {
            Navigate(url, null);
        }

        public void NavigateToUrl(Bookmark bookmark)
        {
            NavigateToUrl(bookmark.url);
        }

        public void NavigateToUrlInNewTab(string url)
        {
            Navigate(url, (int)BrowserNavConstants.navOpenInNewTab);
        }

        public void NavigateToUrlInNewWindow(string url)
        {
            Navigate(url, (int)BrowserNavConstants.navOpenInNewWindow);
        }

        /// <summary>
        /// Null flags open the page in the current tab.
        /// </summary>
        private void Navigate(string url, object flags)
        {
            object targetFrameName = null;
            object postData = null;
            object headers = null;
            internetExplorer.Navigate(url, ref flags, ref targetFrameName, ref postData, ref headers);
        }
    }
}
