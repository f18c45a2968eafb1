/*
 * Gives every entry the same fixed score, Int32.MaxValue minus one, whatever the search string or
 * entry.
 */
using System;
using SearchModule.Search_Engine;

namespace CalbeniaSearchModule.Bing_Search
{
	public class BingMatchEngine : IMatchEngine
	{
		public BingMatchEngine() { }

		public double GetMatchScore(string searchString, SearchModule.Search_Database.SearchDatabaseEntry databaseEntry)
		{
			return Int32.MaxValue - 1;
		}
	}
}
