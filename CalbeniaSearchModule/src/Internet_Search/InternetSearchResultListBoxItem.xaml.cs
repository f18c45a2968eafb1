/*
 * List-box row for a web-address result: a browser icon, a "[Navigate To Url]" label, then the
 * typed search string. The parameterless constructor only loads the XAML; the other also fills the
 * row through Setup, which first clears StackPanelRoot.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using SearchModule.Search_Result;
using SearchModule.Search_Engine;

namespace CalbeniaSearchModule.Internet_Search
{
	public partial class InternetSearchResultListBoxItem : SearchResultListBoxItem
	{
		public InternetSearchResultListBoxItem() : base() 
		{ 
			InitializeComponent(); 
		}

		public InternetSearchResultListBoxItem(InternetSearchResult searchResult)
			: base(searchResult)
		{
			InitializeComponent();
			Setup();
		}

		private void Setup()
		{
			StackPanelRoot.Children.Clear();
			StackPanelRoot.Children.Add(CreateImage("/CalbeniaSearchModule;component/Resources/IE_Logo_16x16.png"));
			StackPanelRoot.Children.Add(CreateTextBlock("  [Navigate To Url]  ", Brushes.Blue));

			// The search string is both the text shown and the highlight, so each piece equal to
			// it, ignoring case, comes out red.
			AddText(searchResult.OriginalSearchString, searchResult.OriginalSearchString, Brushes.Gray, Brushes.Red);
		}

		private void AddText(string toDisplay, string highlightString, Brush textColor, Brush highlightColor)
		{
			// Splits by the result's search string rather than highlightString; Setup passes the
			// same value as both.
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
