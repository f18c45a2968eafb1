/*
 * Search result for an internet search. It passes the search string to the base as both of its
 * first two strings, along with the entry's runtime type. It supplies an
 * InternetSearchResultListBoxItem as its row and sets up no expansion popup.
 */
using SearchModule.Search_Database;
using SearchModule.Search_Engine;
using SearchModule.Search_Result;

namespace CalbeniaSearchModule.Internet_Search
{
    public class InternetSearchResult : SearchResult
    {
        /// <summary>
        /// databaseEntry must not be null, since GetType is called on it.
        /// </summary>
        public InternetSearchResult(double matchScore, string originalSearchString, SearchDatabaseEntry databaseEntry, SearchResultEventHandlers eventHandlers) : base(matchScore, originalSearchString,originalSearchString,databaseEntry.GetType(),eventHandlers)
        {
        }

        public override SearchResultListBoxItem GetSearchResultListBoxItem()
        {
            return new InternetSearchResultListBoxItem(this);
        }

        protected override void SetupExpansionPopup()
        {
        }
    }
}
