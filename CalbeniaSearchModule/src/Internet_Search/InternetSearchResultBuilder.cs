/*
 * Builds an InternetSearchResult from a scored entry. It never reads the entry, passing score,
 * search string, entry and handlers straight through, so any entry type is accepted.
 */
using SearchModule.Search_Engine;
using SearchModule.Search_Database;
using SearchModule.Search_Result;

namespace CalbeniaSearchModule.Internet_Search
{
	public class InternetSearchResultBuilder : SearchResultBuilder
	{
		public InternetSearchResultBuilder()
		{ }

		protected override SearchResult BuildSearchResult(double matchScore, string originalSearchString, SearchDatabaseEntry databaseEntry, SearchResultEventHandlers eventHandlers)
		{
			return new InternetSearchResult(matchScore, originalSearchString, databaseEntry, eventHandlers);
		}
	}
}
