/*
 * A result for a matched buddy, offered for auto-suggest. It keeps the Buddy so its list-box item
 * can show both the nickname and the name.
 */
using CalbeniaSearchModule.SearchDatabaseEntry_Types;
using SearchModule.Search_Result;
using SearchModule.Search_Database;
using SearchModule.Search_Engine;
using PrideTra;

namespace CalbeniaSearchModule.Buddies_Search
{
	public class BuddySearchResult : SearchResult
	{
		private Buddy buddy;
		public Buddy Buddy { get { return buddy; } }

		/// <summary>
		/// Display text is the nickname unless that is null or empty; a nickname of "" with the
		/// name "bob" shows "bob".
		/// </summary>
		public BuddySearchResult(Buddy buddy, double matchScore, string originalSearchString, SearchDatabaseEntry databaseEntry, SearchResultEventHandlers eventHandlers) 
			: base(matchScore,
					originalSearchString,
					(buddy.nickname != null && buddy.nickname != "") ? buddy.nickname : buddy.name,
					databaseEntry.GetType(),
					eventHandlers)
		{
			this.buddy = buddy;
			this.allowAutoSuggest = true;
			SetupExpansionPopup();
		}

		public override SearchResultListBoxItem GetSearchResultListBoxItem()
		{
			return new BuddySearchResultListBoxItem(this);
		}

		protected override void SetupExpansionPopup()
		{
		}
	}
}
