using System.Linq;

namespace SearchModule.Search_Database
{
  // Inherit from this base class for any database entries added to searchDatabase
  public abstract class SearchDatabaseEntry
  {
  }
}
