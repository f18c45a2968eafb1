using SearchModule.Search_Database;
using PrideTra;

namespace CalbeniaSearchModule.SearchDatabaseEntry_Types
{
	/// <summary>
	/// Database entry wrapping one bookmark for CalbeniaMatchEngine to score.
	/// </summary>
	public class CalbeniaSearchDatabaseEntry : SearchDatabaseEntry
	{
		private Bookmark bookmark;
		public Bookmark Bookmark { get { return bookmark; } }

		public CalbeniaSearchDatabaseEntry(Bookmark bookmark)
		{
			this.bookmark = bookmark;
		}
	}
}
