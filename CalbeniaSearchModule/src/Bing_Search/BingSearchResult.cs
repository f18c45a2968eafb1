/*
 * A search result for the Bing entry that displays the user's search string itself; the string is
 * passed twice to the base constructor, once as the text others fill with a name or title.
 */
using SearchModule.Search_Database;
using SearchModule.Search_Result;
using SearchModule.Search_Engine;

namespace CalbeniaSearchModule.Bing_Search
{
	public class BingSearchResult : SearchResult
	{
		public BingSearchResult(double matchScore, string originalSearchString, SearchDatabaseEntry databaseEntry, SearchResultEventHandlers eventHandlers)
			: base(matchScore, originalSearchString, originalSearchString,
					databaseEntry.GetType(), eventHandlers)
		{ }

		public override SearchResultListBoxItem GetSearchResultListBoxItem()
		{
			return new BingSearchResultListBoxItem(this);
		}

		/// <summary>
		/// Left empty, so this result sets up no expansion popup.
		/// </summary>
		protected override void SetupExpansionPopup()
		{
		}
	}
}
