/*
 * Entry that wraps one Buddy; BuddyMatchEngine and BuddySearchResultBuilder read it back through
 * the Buddy property.
 */
using SearchModule.Search_Database;
using PrideTra;

namespace CalbeniaSearchModule.Buddies_Search
{
	public class BuddySearchDatabaseEntry : SearchDatabaseEntry
	{
		private Buddy buddy;
		public Buddy Buddy { get { return buddy; } }

		public BuddySearchDatabaseEntry(Buddy buddy)
		{
			this.buddy = buddy;
		}
	}
}
