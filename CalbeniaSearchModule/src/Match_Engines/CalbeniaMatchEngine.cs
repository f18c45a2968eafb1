/*
 * Scores a bookmark entry by comparing the search string, ignoring case, with the title,
 * description and url, in that order. An exact match on any field returns double.MaxValue at once.
 * Each field that contains the string adds its length, so "app" inside the title and url gives 6.
 * Entries of other types score 0.
 */
using System;
using System.Linq;
using SearchModule.Search_Engine;
using CalbeniaSearchModule.SearchDatabaseEntry_Types;

namespace CalbeniaSearchModule.Match_Engines
{
	public class CalbeniaMatchEngine : IMatchEngine
	{
		public CalbeniaMatchEngine() { }

		public double GetMatchScore(string searchString, SearchModule.Search_Database.SearchDatabaseEntry databaseEntry)
		{
			CalbeniaSearchDatabaseEntry calbeniaDataObj = databaseEntry as CalbeniaSearchDatabaseEntry;
			if (calbeniaDataObj == null)
				return 0;

			double matchScore = 0;
			// Lowercased once and reused for all three fields.
			string lowerSearch = searchString.ToLower();

			if (calbeniaDataObj.Bookmark.title.ToLower() == lowerSearch)
				return double.MaxValue;
			if (calbeniaDataObj.Bookmark.title.ToLower().Contains(lowerSearch))
				matchScore += searchString.Length;

			if (calbeniaDataObj.Bookmark.description.ToLower() == lowerSearch)
				return double.MaxValue;
			if (calbeniaDataObj.Bookmark.description.ToLower().Contains(lowerSearch))
				matchScore += searchString.Length;

			if (calbeniaDataObj.Bookmark.url.ToLower() == lowerSearch)
				return double.MaxValue;
			if (calbeniaDataObj.Bookmark.url.ToLower().Contains(lowerSearch))
				matchScore += searchString.Length;

			return matchScore;
		}
	}
}
