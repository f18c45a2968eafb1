/*
 * List-box row for a buddy result: an icon, an "[Edit Buddy]" label, then the nickname and
 * username, with the search text highlighted. The constructor copies the Buddy off the result
 * before Setup runs. Setup clears StackPanelRoot first, so the row holds only what it adds.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using SearchModule.Search_Result;
using SearchModule.Search_Engine;
using PrideTra;

namespace CalbeniaSearchModule.Buddies_Search
{
	public partial class BuddySearchResultListBoxItem : SearchResultListBoxItem
	{
		private Buddy buddy;
		public BuddySearchResultListBoxItem(BuddySearchResult searchResult) : base(searchResult)
		{
			InitializeComponent();
			buddy = searchResult.Buddy;
			Setup();
        }

		private void Setup()
		{
			StackPanelRoot.Children.Clear();
			StackPanelRoot.Children.Add(CreateImage("/CalbeniaSearchModule;component/Resources/buddyicon.png"));
			StackPanelRoot.Children.Add(CreateTextBlock("  [Edit Buddy]  ", Brushes.Blue));
			// Set once a nickname is shown, so that two spaces separate the username from it.
			bool shouldShowSeperator = false;

			// Whitespace-only values are skipped just like null ones.
			if(buddy.nickname != null && buddy.nickname.Trim() != "")
			{
				AddText("Nickname: " + buddy.nickname, searchResult.OriginalSearchString, Brushes.Gray, Brushes.Red);
				shouldShowSeperator = true;
			}

			if (buddy.name != null && buddy.name.Trim() != "")
			{
				AddText(((shouldShowSeperator) ? "  " : "") + "Username: " + buddy.name, searchResult.OriginalSearchString, Brushes.Gray, Brushes.Red);
			}
		}

		private void AddText(string toDisplay, string highlightString, Brush textColor, Brush highlightColor)
		{
			// Splits by the result's search string, not the highlightString argument; Setup passes
			// that same string as both. Each piece equal to it, ignoring case, gets
			// highlightColor: with the search "ann", a piece "Ann" is drawn red and the rest gray.
			List<string> strings = SplitStringByText(toDisplay, searchResult.OriginalSearchString);
			foreach (string s in strings)
			{
				TextBlock tb = new TextBlock();
				tb.Text = s;
				if (s.ToLower() == highlightString.ToLower())
					tb.Foreground = highlightColor;
				else
					tb.Foreground = textColor;
				StackPanelRoot.Children.Add(tb);
			}
		}
	}
}
