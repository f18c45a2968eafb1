/*
 * An entry type with no data, which Window1 registers with the Bing engine and builder.
 */
using SearchModule.Search_Database;

namespace CalbeniaSearchModule.Bing_Search
{
	public class BingSearchDatabaseEntry : SearchDatabaseEntry
	{
		public BingSearchDatabaseEntry()
			: base()
		{ }
	}
}
