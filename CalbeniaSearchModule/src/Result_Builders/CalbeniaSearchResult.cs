/*
 * A result for a matched bookmark, displayed by its title and offered for auto-suggest. It keeps
 * the Bookmark for its list-box item. Unlike the buddy and Bing results, it builds a
 * CalbeniaSearchResultExpansionPopup for itself.
 */
using SearchModule.Search_Database;
using CalbeniaSearchModule.SearchDatabaseEntry_Types;
using SearchModule.Search_Result;
using SearchModule.Search_Engine;
using CalbeniaSearchModule.Calbenias_Search;
using PrideTra;
using CalbeniaSearchModule.Search_Result_ListBox_Items;

namespace CalbeniaSearchModule.Result_Builders
{
	public class CalbeniaSearchResult : SearchResult
	{
		private Bookmark bookmark;
		public Bookmark Bookmark { get { return bookmark; } }

		public CalbeniaSearchResult(Bookmark bookmark, double matchScore, string originalSearchString, SearchDatabaseEntry databaseEntry, SearchResultEventHandlers eventHandlers)
			: base(matchScore, originalSearchString, bookmark.title,
					databaseEntry.GetType(), eventHandlers)
		{
			this.bookmark = bookmark;
			allowAutoSuggest = true;
			// Runs last, so the popup is handed this result with the bookmark already stored.
			SetupExpansionPopup();
		}

		public override SearchResultListBoxItem GetSearchResultListBoxItem()
		{
			return new CalbeniaSearchResultListBoxItem(this);
		}

		protected override void SetupExpansionPopup()
		{
			expansionPopup = new CalbeniaSearchResultExpansionPopup(this);
		}
	}
}
