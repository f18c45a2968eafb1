/*
 * Builds and holds the search database the search window searches. RefreshDatabase replaces it
 * with a new one holding one Bing entry, one internet entry, one entry per bookmark in
 * SessionData.userBookmarks and one per buddy in SessionData.userBuddies, and registers each entry
 * type with a match engine, a result builder and its handlers. The private handlers get the chosen
 * search result as sender and either navigate the browser or open a modal dialog owned by the
 * Internet Explorer window. IsReady is false while a rebuild runs and true after it, and
 * HotKeyManager checks it before showing the search window.
 */
using System;

using SearchModule.Search_Database;
using SearchModule.Search_Result;
using SearchModule.Search_Engine;
using PrideTra;
using CalbeniaSearchModule.Bing_Search;
using CalbeniaSearchModule.Calbenias_Search;
using CalbeniaSearchModule.SearchDatabaseEntry_Types;
using CalbeniaSearchModule.Match_Engines;
using CalbeniaSearchModule.Result_Builders;
using CalbeniaSearchModule.Buddies_Search;
using ToolbarWpf.Windows;
using Toolbar;
using Toolbar.Dialogs;
using Toolbar.Managers;
using ToolbarWpf;
using CalbeniaSearchModule.Internet_Search;


namespace ToolbarWpf.Managers
{
    public class SearchManager
    {
        /// <summary>
        /// Created, shown and hidden by HotKeyManager; when it is not null, RefreshDatabase hands
        /// each new database to it.
        /// </summary>
        public CalbeniaSearchWindow SearchWindow { get; set; }
        private Toolbar.Managers.MasterManager masterManager;
        private SearchDatabase searchDatabase;
        /// <summary>
        /// Stays false until the first RefreshDatabase completes, so the search hotkey does nothing
        /// before then.
        /// </summary>
        private bool isReady = false;

        public bool IsReady { get { return isReady; } }
        public SearchDatabase SearchDatabase { get { return searchDatabase; } }

        public SearchManager(MasterManager masterManager)
        {
            this.masterManager = masterManager;
        }

        public void RefreshDatabase()
        {
            // Cleared first so IsReady is false while the new database is filled. The old database
            // is replaced, not updated, so entries for removed bookmarks or buddies do not carry
            // over.
            isReady = false;
            searchDatabase = new SearchDatabase();

            //Searches Bing
            searchDatabase.AddEntry(new BingSearchDatabaseEntry());
            // Bing and internet each get a single fixed entry; the handler given here runs when
            // one of their results is chosen.
            searchDatabase.AddType(typeof(BingSearchDatabaseEntry), new BingMatchEngine(),
                                                                    new BingSearchResultBuilder(),
                                                                    new SearchResultEventHandlers(BingSearch));

            //Searches the internet
            searchDatabase.AddEntry(new InternetSearchDatabaseEntry());
            searchDatabase.AddType(typeof(InternetSearchDatabaseEntry), new InternetMatchEngine(),
                                                                            new InternetSearchResultBuilder(),
                                                                            new SearchResultEventHandlers(InternetSearch));
            
            //Searches Calbenias
            CalbeniaSearchResultEventHandlers searchResultDelegates = new CalbeniaSearchResultEventHandlers( CalbeniaSearch,
                                                                                                             CalbeniaSearch,
                                                                                                             EditCalbenia,
                                                                                                             SendCalbenia);

            // Calbenia results get four handlers, in this order: CalbeniaSearch twice, then
            // EditCalbenia and SendCalbenia.
            searchDatabase.AddType(typeof(CalbeniaSearchDatabaseEntry), new CalbeniaMatchEngine(),
                                                                        new CalbeniaSearchResultBuilder(),
                                                                        searchResultDelegates);
            
            // One entry per bookmark in the session; with no bookmarks the type is registered with
            // no entries.
            foreach (Bookmark bookmark in SessionData.userBookmarks)
	        {
                searchDatabase.AddEntry(new CalbeniaSearchDatabaseEntry(bookmark));   
	        }

            //Buddies Search
            BuddySearchResultEventHandler buddySearchEvents = new BuddySearchResultEventHandler(EditBuddy);
                
            searchDatabase.AddType(typeof(BuddySearchDatabaseEntry), new BuddyMatchEngine(),
                                                                      new BuddySearchResultBuilder(),
                                                                      buddySearchEvents);

            // Same as for bookmarks: one entry per buddy, none when the list is empty.
            foreach (Buddy buddy in SessionData.userBuddies)
	        {
                searchDatabase.AddEntry(new BuddySearchDatabaseEntry(buddy));   
	        }

            // A window that already exists keeps its old database unless it is given the new one
            // here.
            if (SearchWindow != null)
            {
                SearchWindow.SetSearchDatabase(searchDatabase);    
            }
            
            // Set last, so IsReady turns true only once every type and entry is in place.
            isReady = true;
        }

        public void Setup()
        {
            
        }

        private void BingSearch(object sender, EventArgs e)
        {
            SearchResult selectedResult = sender as SearchResult;

            // The result's TextBoxReplaceText becomes the query; null is sent as an empty query,
            // and EscapeDataString percent-encodes it so spaces and symbols stay inside q.
            // Example: "cats & dogs" gives q=cats%20%26%20dogs.
            masterManager.WebBrowserManager.NavigateToUrl("http://www.bing.com/search?q=" + Uri.EscapeDataString(selectedResult.TextBoxReplaceText ?? ""));
        }

        private void InternetSearch(object sender, EventArgs e)
        {
            SearchResult selectedResult = sender as SearchResult;

            // Unlike BingSearch, the text goes unencoded, as the address to open.
            masterManager.WebBrowserManager.NavigateToUrl(selectedResult.TextBoxReplaceText);
        }

        private void CalbeniaSearch(object sender, EventArgs e)
        {
            CalbeniaSearchResult selectedResult = sender as CalbeniaSearchResult;
            // Navigates to the url stored on the bookmark the result wraps.
            masterManager.WebBrowserManager.NavigateToUrl(selectedResult.Bookmark.url);

        }

        private void SendCalbenia(object sender, EventArgs e)
        {
            CalbeniaSearchResult selectedResult = sender as CalbeniaSearchResult;
            SendDialog dialog = new SendDialog(selectedResult.Bookmark, masterManager);
            // WindowWrapper around the Internet Explorer HWND makes that window the owner;
            // ShowDialog blocks until the dialog closes.
            dialog.ShowDialog(new WindowWrapper(new IntPtr(masterManager.WebBrowserManager.InternetExplorer.HWND)));
        }

        private void EditBuddy(object sender, EventArgs e)
        {
            BuddySearchResult result = sender as BuddySearchResult;

            // Opened modally over Internet Explorer, like the calbenia dialogs.
            EditBuddyDialog dialog = new EditBuddyDialog(result.Buddy, masterManager);
            dialog.ShowDialog(new WindowWrapper(new IntPtr(masterManager.WebBrowserManager.InternetExplorer.HWND)));
        }

        private void EditCalbenia(object sender, EventArgs e)
        {
            CalbeniaSearchResult selectedResult = sender as CalbeniaSearchResult;
            // The calbenia add dialog is reused for editing by passing it the existing bookmark.
            AddCalbeniaDialog dialog = new AddCalbeniaDialog(selectedResult.Bookmark, masterManager);
            dialog.ShowDialog(new WindowWrapper(new IntPtr(masterManager.WebBrowserManager.InternetExplorer.HWND)));
        }
    }
}
