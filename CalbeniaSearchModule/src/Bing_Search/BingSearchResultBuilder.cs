/*
 * Turns a scored Bing entry into a BingSearchResult, passing score, search string, entry and
 * handlers through unchanged; unlike the buddy and bookmark builders, it needs no cast.
 */
using SearchModule.Search_Engine;
using SearchModule.Search_Database;
using SearchModule.Search_Result;

namespace CalbeniaSearchModule.Bing_Search
{
	public class BingSearchResultBuilder : SearchResultBuilder
	{
		public BingSearchResultBuilder()
		{ }

		protected override SearchResult BuildSearchResult(double matchScore, string originalSearchString, SearchDatabaseEntry databaseEntry, SearchResultEventHandlers eventHandlers)
		{
			return new BingSearchResult(matchScore, originalSearchString, databaseEntry, eventHandlers);
		}
	}
}
