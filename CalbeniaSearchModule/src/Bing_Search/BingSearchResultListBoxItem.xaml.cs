/*
 * Builds the list row for a "search Bing" result. Setup empties the XAML root panel, then adds the
 * Bing icon, a blue "[Search Bing]" label and the user's search string. AddText splits that string
 * into segments with the inherited SplitStringByText. It colours each segment red when it equals
 * the search string and gray otherwise. The constructor must call InitializeComponent before
 * Setup, since Setup fills StackPanelRoot.
 */
using SearchModule.Search_Result;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace CalbeniaSearchModule.Bing_Search
{
    /// <summary>
    /// Interaction logic for BingSearchResultListBoxItem.xaml
    /// </summary>
    public partial class BingSearchResultListBoxItem : SearchResultListBoxItem
    {
        public BingSearchResultListBoxItem(BingSearchResult searchResult)
            : base(searchResult)
        {
            InitializeComponent();
            Setup();
        }

        private void Setup()
        {
            // Clearing first leaves the icon, label and text segments as the panel's only
            // children, in that order.
            StackPanelRoot.Children.Clear();

            StackPanelRoot.Children.Add(CreateImage("/CalbeniaSearchModule;component/Resources/bing.png"));
            StackPanelRoot.Children.Add(CreateTextBlock("  [Search Bing]  ", Brushes.Blue));

            // Passing the search string as both text and highlight makes any segment equal to it
            // draw in red.
            AddText(searchResult.OriginalSearchString, searchResult.OriginalSearchString, Brushes.Gray, Brushes.Red);
        }

        private void AddText(string toDisplay, string highlightString, Brush textColor, Brush highlightColor)
        {
            List<string> splits = SplitStringByText(toDisplay, searchResult.OriginalSearchString);

            foreach (string s in splits)
            {
                TextBlock tb = new TextBlock();
                tb.Text = s;
                // Both sides are lowercased, so "Bing" matches "bing"; a null segment or highlight
                // string would throw here.
                if (s.ToLower() == highlightString.ToLower())
                {
                    tb.Foreground = highlightColor;
                }
                else
                {
                    tb.Foreground = textColor;
                }
                StackPanelRoot.Children.Add(tb);
            }
        }

    }
}
