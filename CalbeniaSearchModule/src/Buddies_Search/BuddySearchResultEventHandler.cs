/*
 * Buddy handler set that holds only the default handler, forwarded unchanged to the base class.
 */
using System;
using SearchModule.Search_Result;

namespace CalbeniaSearchModule.Buddies_Search
{
	public class BuddySearchResultEventHandler : SearchResultEventHandlers
	{
		public BuddySearchResultEventHandler(EventHandler defaultEventHandler)
			: base(defaultEventHandler)
		{ }
	}
}
