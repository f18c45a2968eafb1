using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SearchModule.Search_Result
{
  /// <summary>
  /// Popup shown beside a result that lists sub-options for it; subclasses must fill
  /// expansionListBox in CreateExpansionListBox.
  /// </summary>
  public abstract class SearchResultExpansionPopup : Popup
  {
    protected ListBox expansionListBox; // the list box that contains all the search result items
    protected Search_Engine.SearchResult searchResult; // the search result that this is expanding

    public ListBox ExpansionListBox { get { return expansionListBox; } }
    public Search_Engine.SearchResult SearchResult { get { return searchResult; } }

    public SearchResultExpansionPopup(Search_Engine.SearchResult searchResult)
    {
      this.searchResult = searchResult;
    }

    // creates the actual list box for expansion. All items in the list will
    // be created here
    public abstract void CreateExpansionListBox();

    // need to pass event down through the items so the entire window can close on it
    public void AttachCloseWindowEvent(EventHandler closeWindowEvent)
    {
      // Requires expansionListBox to be built and to hold only SearchResultExpansionListBoxItem
      // items, or the cast in the loop throws.
      foreach (SearchResultExpansionListBoxItem item in expansionListBox.Items)
      {
        item.ItemClicked += closeWindowEvent;
      }
    }

    // makes default the first item in the list to be selected
    protected override void OnOpened(EventArgs e)
    {
      // Only picks the first item when nothing is selected yet, so a selection kept from an
      // earlier opening survives.
      if (expansionListBox != null && expansionListBox.Items.Count >= 1 && expansionListBox.SelectedIndex < 0)
      {
        expansionListBox.SelectedIndex = 0;
      }

      base.OnOpened(e);
    }
  }
}
