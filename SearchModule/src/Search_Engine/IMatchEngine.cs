/*
 * Scores one database entry against a search string; zero or less means no match.
 */
namespace SearchModule.Search_Engine
{
  public interface IMatchEngine
  {
    double GetMatchScore(string searchString, Search_Database.SearchDatabaseEntry databaseEntry);
  }
}
