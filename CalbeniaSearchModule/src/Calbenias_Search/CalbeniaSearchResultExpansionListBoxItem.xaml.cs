/*
 * Expansion-list row for a bookmark result that shows one line of text in blue. It matches the
 * buddy version except for the result type it takes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SearchModule.Search_Result;
using SearchModule.Search_Engine;
using PrideTra;
using CalbeniaSearchModule.Result_Builders;

namespace CalbeniaSearchModule.Calbenias_Search
{
	/// <summary>
	/// Interaction logic for CalbeniaSearchResultExpansionListBoxItem.xaml
	/// </summary>
	public partial class CalbeniaSearchResultExpansionListBoxItem : SearchResultExpansionListBoxItem
	{
		// USE FOR DESIGNER ONLY
		public CalbeniaSearchResultExpansionListBoxItem() : base(null) 
		{ 
			System.Windows.MessageBox.Show("USE FOR DESIGNER ONLY"); 
			InitializeComponent(); 
		}

		public CalbeniaSearchResultExpansionListBoxItem(string text, CalbeniaSearchResult result)
			: base(result)
		{
			// InitializeComponent comes first, so StackPanelRoot exists before the text block is
			// added.
			InitializeComponent();
			StackPanelRoot.Children.Add(CreateTextBlock(text, Brushes.Blue));
		}
	}
}
