/*
 * Popup that lists expansion rows for a buddy result, using the ListBox declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using SearchModule.Search_Result;
using SearchModule.Search_Engine;
using PrideTra;

namespace CalbeniaSearchModule.Buddies_Search
{
	/// <summary>
	/// Interaction logic for BuddySearchResultExpansionPopup.xaml
	/// </summary>
	public partial class BuddySearchResultExpansionPopup : SearchResultExpansionPopup
	{
		public BuddySearchResultExpansionPopup(BuddySearchResult searchResult) : base(searchResult)
		{
			InitializeComponent();
			// Runs after InitializeComponent, because it reads ListBoxExpansion from the XAML.
			CreateExpansionListBox();
		}

		public override void CreateExpansionListBox()
		{
			// Selects the first row when one exists; an empty list is left with no selection.
			if (ListBoxExpansion.Items.Count >= 1)
				ListBoxExpansion.SelectedIndex = 0;
			expansionListBox = ListBoxExpansion;
		}
	}
}
