/*
 * Builds a BuddySearchResult from a scored entry, casting the entry to BuddySearchDatabaseEntry to
 * reach its Buddy.
 */
using SearchModule.Search_Engine;
using SearchModule.Search_Database;
using SearchModule.Search_Result;

namespace CalbeniaSearchModule.Buddies_Search
{
	public class BuddySearchResultBuilder : SearchResultBuilder
	{
		public BuddySearchResultBuilder()
		{ }

		protected override SearchResult BuildSearchResult(double matchScore, string originalSearchString, SearchDatabaseEntry databaseEntry, SearchResultEventHandlers eventHandlers)
		{
			// The as-cast gives null for any other entry type, and reading Buddy then throws a
			// NullReferenceException.
			BuddySearchDatabaseEntry buddyDataObj = databaseEntry as BuddySearchDatabaseEntry;
			return new BuddySearchResult(buddyDataObj.Buddy, matchScore, originalSearchString, buddyDataObj, eventHandlers);
		}
	}
}
