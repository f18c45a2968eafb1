/*
 * List-box row for a bookmark result: an icon, an "[Open Calbenia]" label, then the title in
 * purple and the url in green, with the search text in red. The constructor copies the Bookmark
 * off the result before Setup runs. Setup clears StackPanelRoot, so the row holds only what it
 * adds.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SearchModule.Search_Result;
using SearchModule.Search_Engine;
using PrideTra;
using CalbeniaSearchModule.Result_Builders;

namespace CalbeniaSearchModule.Search_Result_ListBox_Items
{
	public partial class CalbeniaSearchResultListBoxItem : SearchResultListBoxItem
	{
		private Bookmark bookmark;
		public CalbeniaSearchResultListBoxItem(CalbeniaSearchResult searchResult) : base(searchResult)
		{
			InitializeComponent();
			bookmark = searchResult.Bookmark;
			Setup();
		}

		private void Setup()
		{
			StackPanelRoot.Children.Clear();
			StackPanelRoot.Children.Add(CreateImage("/CalbeniaSearchModule;component/Resources/acorntransback.png"));
			StackPanelRoot.Children.Add(CreateTextBlock("  [Open Calbenia]  ", Brushes.Blue));

			// A null or empty title or url leaves out that label and text; the description is
			// never shown.
			if (!string.IsNullOrEmpty(bookmark.title))
			{
				StackPanelRoot.Children.Add(CreateTextBlock("  Title : ", Brushes.Purple));
				AddText(bookmark.title, searchResult.OriginalSearchString, Brushes.Purple, Brushes.Red);
			}

			if (!string.IsNullOrEmpty(bookmark.url))
			{
				// A blank text block spaces the url from the title, and it is added even when no
				// title was shown.
				StackPanelRoot.Children.Add(CreateTextBlock("    ", Brushes.Black));
				StackPanelRoot.Children.Add(CreateTextBlock("  Url : ", Brushes.Green));
				AddText(bookmark.url, searchResult.OriginalSearchString, Brushes.Green, Brushes.Red);
			}
		}

		private void AddText(string toDisplay, string highlightString, Brush textColor, Brush highlightColor)
		{
			// Splits by the result's search string, which Setup also passes as highlightString.
			// Each piece equal to it, ignoring case, gets highlightColor; the rest keep the
			// field's color.
			List<string> pieces = SplitStringByText(toDisplay, searchResult.OriginalSearchString);
			foreach (string piece in pieces)
			{
				TextBlock tb = new TextBlock();
				tb.Text = piece;
				bool isMatch = piece.ToLower() == highlightString.ToLower();
				tb.Foreground = isMatch ? highlightColor : textColor;
				StackPanelRoot.Children.Add(tb);
			}
		}
	}
}
