/*
 * An entry type with no data, which Window1 registers with the internet engine and builder.
 */
using SearchModule.Search_Database;

namespace CalbeniaSearchModule.Internet_Search
{
	public class InternetSearchDatabaseEntry : SearchDatabaseEntry
	{
		public InternetSearchDatabaseEntry()
			: base()
		{ }
	}
}
