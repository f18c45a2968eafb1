using System;
using System.Collections.Generic;

namespace SearchModule.Search_Engine
{
  /// <summary>
  /// Matches a query against every entry in a database, using the match engine, builder and
  /// handlers registered for each entry's runtime type.
  /// </summary>
  public class SearchEngine
  {
    /**
     * Searches the database and returns top X results that match the search,
     * where X is equal to maxResults. The resulting array will be sorted by the match score
     * of each item.
     */
    public List<SearchResult> Search(string searchString, SearchModule.Search_Database.SearchDatabase database, int maxResults)
    {
      // A null database or query gives an empty list rather than an exception.
      if (database == null || searchString == null)
      {
        return new List<SearchResult>();
      }
      
      List<SearchResult> searchResults = new List<SearchResult>();

      foreach (SearchModule.Search_Database.SearchDatabaseEntry entry in database.Entries)
      {
        Search_Engine.IMatchEngine matchEngine;
        SearchResult newResult;
        
        // Lookup is by exact runtime type, so an entry of a subclass needs its own registration;
        // entries with no engine are skipped.
        matchEngine = database.GetMatchEngine(entry.GetType());

        if (matchEngine == null)
          continue;

        double matchScore = matchEngine.GetMatchScore(searchString, entry);
        if (matchScore <= 0)
          continue;

        SearchResultBuilder builder = database.GetResultBuilder(entry.GetType());
        if (builder == null)
          continue;

        Search_Result.SearchResultEventHandlers eventHandlers = database.GetResultEventHandlers(entry.GetType());
        newResult = builder.GetSearchResult(matchScore, searchString, entry, eventHandlers);
        searchResults.Add(newResult);
      }

      // Every match is scored before the cut, so the best maxResults are kept wherever they sit in
      // the database.
      searchResults.Sort(CompareResults);
      if (searchResults.Count > maxResults)
        searchResults.RemoveRange(maxResults, searchResults.Count - maxResults);
      return searchResults;
    }

    /**
     * This method is sent to the list of search results
     * to sort the results by match score.
     */
    private int CompareResults(SearchResult searchResult1, SearchResult searchResult2)
    {
      // Arguments are reversed so the sort runs highest score first.
      return searchResult2.MatchScore.CompareTo(searchResult1.MatchScore);
    }
  }
}
