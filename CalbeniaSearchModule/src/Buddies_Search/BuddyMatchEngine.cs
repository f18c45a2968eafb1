/*
 * Scores a buddy entry against the search string by its nickname, then its name, ignoring case. An
 * exact match on either field returns double.MaxValue at once. Each field that only contains the
 * string adds the string's length, so "ann" inside both gives 6 and inside one gives 3. An entry
 * of any other type scores 0.
 */
using System;
using System.Linq;
using SearchModule.Search_Engine;
using CalbeniaSearchModule.SearchDatabaseEntry_Types;
using PrideTra;

namespace CalbeniaSearchModule.Buddies_Search
{
	public class BuddyMatchEngine : IMatchEngine
	{
		public BuddyMatchEngine() { }

		public double GetMatchScore(string searchString, SearchModule.Search_Database.SearchDatabaseEntry databaseEntry)
		{
			BuddySearchDatabaseEntry buddyDataObj = databaseEntry as BuddySearchDatabaseEntry;
			if (buddyDataObj == null)
				return 0;

			double matchScore = 0;

			// A buddy may have no nickname, as the result and list item allow; the name still counts.
			if (buddyDataObj.Buddy.nickname != null)
			{
				if (buddyDataObj.Buddy.nickname.ToLower() == searchString.ToLower())
					return double.MaxValue;
				if (buddyDataObj.Buddy.nickname.ToLower().Contains(searchString.ToLower()))
					matchScore += searchString.Length;
			}

			// Unlike nickname, name is lowercased with no null check.
			if (buddyDataObj.Buddy.name.ToLower() == searchString.ToLower())
				return double.MaxValue;
			if (buddyDataObj.Buddy.name.ToLower().Contains(searchString.ToLower()))
				matchScore += searchString.Length;

			return matchScore;
		}
	}
}
