using System;
using System.Linq;
using SearchModule.Search_Engine;

namespace CalbeniaSearchModule.Internet_Search
{
	public class InternetMatchEngine : IMatchEngine
	{
		public InternetMatchEngine() { }

		public double GetMatchScore(string searchString, SearchModule.Search_Database.SearchDatabaseEntry databaseEntry)
		{
			// The checks are case-sensitive, so "example.com" scores Int32.MaxValue while
			// "Example.COM" scores 0. Text without a dot, such as "http", also scores 0.
			if (!searchString.Contains("."))
				return 0;

			bool looksLikeUrl = searchString.Contains("www.")
				|| searchString.Contains(".com")
				|| searchString.Contains(".net")
				|| searchString.Contains(".edu")
				|| searchString.Contains("http")
				|| searchString.Contains(".info")
				|| searchString.Contains(".org");

			return looksLikeUrl ? Int32.MaxValue : 0;
		}
	}
}
