/*
 * Turns a scored database entry into a SearchResult: SearchEngine calls the public
 * GetSearchResult, which passes every argument on to the subclass's BuildSearchResult.
 */
namespace SearchModule.Search_Engine
{
  /// <summary>
  /// One builder is registered per entry type through SearchDatabase.AddType.
  /// </summary>
  public abstract class SearchResultBuilder
  {
    // creates the actual SearchResult object
    protected abstract SearchResult BuildSearchResult(double matchScore, string originalSearchString, Search_Database.SearchDatabaseEntry databaseEntry, Search_Result.SearchResultEventHandlers eventHandlers);

    // returns the created SearchResult object
    public SearchResult GetSearchResult(double matchScore, string originalSearchString, Search_Database.SearchDatabaseEntry databaseEntry, Search_Result.SearchResultEventHandlers eventHandlers)
    {
      return BuildSearchResult(matchScore, originalSearchString, databaseEntry, eventHandlers);
    }
  }
}
