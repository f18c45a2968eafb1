using SearchModule.Search_Engine;
using SearchModule.Search_Database;
using SearchModule.Search_Result;
using CalbeniaSearchModule.SearchDatabaseEntry_Types;

namespace CalbeniaSearchModule.Result_Builders
{
	public class CalbeniaSearchResultBuilder : SearchResultBuilder
	{
		public CalbeniaSearchResultBuilder()
		{ }

		/// <summary>
		/// Expects a CalbeniaSearchDatabaseEntry, because any other type gives a null cast and a
		/// NullReferenceException when Bookmark is read. The score passes through unchanged.
		/// </summary>
		protected override SearchResult BuildSearchResult(double matchScore, string originalSearchString, SearchDatabaseEntry databaseEntry, SearchResultEventHandlers eventHandlers)
		{
			CalbeniaSearchDatabaseEntry calbeniaDataObj = databaseEntry as CalbeniaSearchDatabaseEntry;
			return new CalbeniaSearchResult(calbeniaDataObj.Bookmark, matchScore, originalSearchString, calbeniaDataObj, eventHandlers);
		}
	}
}
