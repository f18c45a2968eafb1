using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace SearchModule.Search_Bar
{
  /// <summary>
  /// Interaction logic for SearchBar.xaml
  /// </summary>
  public partial class SearchBar : UserControl
  {
    private Search_Database.SearchDatabase searchDatabase = new Search_Database.SearchDatabase();
    private Search_Engine.SearchEngine searchEngine = new Search_Engine.SearchEngine();

    private int maxResults = 10; // max results popup will show

    public event EventHandler CloseWindowEvent;

    /// <summary>
    /// Set by the key handlers just before the text changes, so TextChanged can tell user edits
    /// from text the control sets itself.
    /// </summary>
    private bool userTypingFlag;
    private bool deletingFlag;

    public SearchBar()
    {
      InitializeComponent();

      // Puts the caret in the box as soon as the control is created.
      TextBoxSearch.Focus();
    }

    /// <summary>
    /// Relays item clicks to whoever hosts the search bar, for example to close the window.
    /// </summary>
    protected void CloseWindow(Object sender, EventArgs e)
    {
      if (CloseWindowEvent != null)
        CloseWindowEvent(sender, e);
    }

    // sets search bar focus
    public void FocusSearchBar()
    {
      TextBoxSearch.Focus();
    }

    // sets the user's search database
    public void  SetSearchDatabase(Search_Database.SearchDatabase searchDatabase)
    {
 	    // Replaces the empty database created at construction; searches run against whichever is
 	    // set last.
 	    this.searchDatabase = searchDatabase;
    }

    // selects all text when the textbox captures the mouse
    public void TextBoxSearch_GotMouseCapture(Object sender, MouseEventArgs e)
    {
      TextBoxSearch.SelectAll();
    }

    // selects all text when the textbox receives keyboard focus
    public void TextBoxSearch_GotKeyboardFocus(Object sender, KeyboardFocusChangedEventArgs e)
    {
      TextBoxSearch.SelectAll();
    }

    // whenever textbox loses focus, close the popup window
    private void TextBoxSearch_LostFocus(object sender, RoutedEventArgs e)
    {
      PopupSearchResult.IsOpen = false;
    }

    // when the user changes the text in the search box this event handler will fire
    public void TextBoxSearch_TextChanged(Object sender, TextChangedEventArgs e)
    {
      // Both flags are read and cleared first, because AutoSuggest and arrow navigation assign
      // Text and re-enter this handler; with the flags cleared those re-entries do no search.
      bool deletingFlagTemp = deletingFlag;
      deletingFlag = false;
      bool userTypingFlagTemp = userTypingFlag;
      userTypingFlag = false;

      // Empty text hides the dropdown without searching.
      if (TextBoxSearch.Text == "")
      {
        PopupSearchResult.IsOpen = false;
        return;
      }

      else if (userTypingFlagTemp || deletingFlagTemp)
      {
        SetupResults(); // do the search
        // Skipping completion while deleting keeps backspace from re-filling the text just
        // removed.
        if (!deletingFlagTemp)
          AutoSuggest(); // if the user isn't deleting characters, we should do autosuggest

        if (ListBoxResults.Items.Count >= 1)
          PopupSearchResult.IsOpen = true;
      }
    }

    // This method actually does the searching through the database by calling the search engine
    private void SetupResults()
    {
      if (TextBoxSearch.Text == "")
        return;

      // The engine returns at most maxResults results, best first.
      List<Search_Engine.SearchResult> searchResults = searchEngine.Search(TextBoxSearch.Text, searchDatabase, maxResults);
      if (searchResults.Count == 0)
      {
        PopupSearchResult.IsOpen = false;
        ListBoxResults.Items.Clear();
        return;
      }

      ListBoxResults.Items.Clear();

      for (int i = 0; i < searchResults.Count && i < maxResults; i++)
      {
        Search_Result.SearchResultListBoxItem item = searchResults[i].GetSearchResultListBoxItem(); // receive the list box item from the search result

        // hook events here
        item.ItemClicked += new EventHandler(CloseWindow);
        item.ItemRightClicked += new EventHandler(OpenExpansionPopupIfPossible);

        ListBoxResults.Items.Add(item);
      }

      // The first, best-scoring result is preselected so Enter acts on it at once.
      if (searchResults.Count >= 1)
        ListBoxResults.SelectedIndex = 0;
    }

    // Sets the text in the searchbox box to the shortest match from all the listbox items
    // with autosuggest enabled.
    private void AutoSuggest()
    {
      // The caret sits at the end of what the user typed; that is where the highlighted suggestion
      // starts.
      int originalHighlight = TextBoxSearch.SelectionStart; // remember the highlight where it was

      List<string> replaceTexts = new List<string>();

      foreach (Search_Result.SearchResultListBoxItem item in ListBoxResults.Items)
      {
        // only consider autosuggesting if the search result allows it,
        // and the search string is not the same as the text box replace text
        // (or else nothing would get autosuggested)
        if (item.SearchResult.AllowAutoSuggest && item.SearchResult.TextBoxReplaceText.StartsWith(TextBoxSearch.Text)
          && item.SearchResult.TextBoxReplaceText != TextBoxSearch.Text)
        {
          replaceTexts.Add(item.SearchResult.TextBoxReplaceText);
        }
      }

      if (replaceTexts.Count == 0)
        return;

      string autoSuggestText = replaceTexts[0];

      for (int i = 1; i < replaceTexts.Count; i++)
      {
        string replaceText = replaceTexts[i];
        // A shorter text that matches all the way cuts the suggestion to its own length.
        if (replaceText.Length < autoSuggestText.Length)
          autoSuggestText = autoSuggestText.Substring(0, replaceText.Length);
        for (int j = 0; j < replaceText.Length && j < autoSuggestText.Length; j++)
        {
          if (replaceText[j] != autoSuggestText[j])
          {
            // Shrinking to the first differing character keeps autoSuggestText a prefix of every
            // text seen so far.
            autoSuggestText = autoSuggestText.Substring(0, j);
            break;
          }
        }
      }

      // Setting Text raises TextChanged, which does nothing because the flags were already
      // cleared.
      TextBoxSearch.Text = autoSuggestText;
      TextBoxSearch.Select(originalHighlight, TextBoxSearch.Text.Length - originalHighlight);
    }

    // this function prevents arrows/enter/deletion from modifying the TextBox Text
    public void TextBoxSearch_PreviewKeyDown(Object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Up)
      {
        if (ExpansionPopupIsOpen())
        {
          ListBox box = GetOpenExpansionListBox();
          // Stops at the top item rather than wrapping.
          if (box.SelectedIndex >= 1)
            box.SelectedIndex--;

          e.Handled = true;
          return;
        }

        // At the top result, Up falls through to the TextBox's own caret handling.
        if (ListBoxResults.SelectedIndex <= 0)
          return;

        PopupSearchResult.IsOpen = true;
        ListBoxResults.SelectedIndex--;
        // Copies the selected result's text into the box with no flags set, so no new search runs.
        TextBoxSearch.Text = (ListBoxResults.SelectedItem as Search_Result.SearchResultListBoxItem).SearchResult.TextBoxReplaceText;
        TextBoxSearch.Select(TextBoxSearch.Text.Length, 0);
      }
      else if (e.Key == Key.Down)
      {
        // The first Down only reopens a closed dropdown; selection moves only on later presses.
        if (!PopupSearchResult.IsOpen)
        {
          if (ListBoxResults.Items.Count >= 1)
            PopupSearchResult.IsOpen = true;

          return;
        }

        if (ExpansionPopupIsOpen())
        {
          ListBox box = GetOpenExpansionListBox();
          if (box.SelectedIndex < box.Items.Count - 1 && box.Items.Count >= 1)
            box.SelectedIndex++;

          e.Handled = true;
          return;
        }

        if (ListBoxResults.SelectedIndex >= ListBoxResults.Items.Count - 1)
          return;

        ListBoxResults.SelectedIndex++;
        TextBoxSearch.Text = (ListBoxResults.SelectedItem as Search_Result.SearchResultListBoxItem).SearchResult.TextBoxReplaceText;
        TextBoxSearch.Select(TextBoxSearch.Text.Length, 0);
      }
      else if (e.Key == Key.Enter)
      {
        if (ExpansionPopupIsOpen())
        {
          // fire off click event in the expanded list box item                
          ListBox box = GetOpenExpansionListBox();
          // Enter is consumed even when nothing in the expansion list is selected.
          e.Handled = true;
          Search_Result.SearchResultExpansionListBoxItem selectedExpansion = box.SelectedItem as Search_Result.SearchResultExpansionListBoxItem;
          if (selectedExpansion != null)
          {
            // Popups are closed and the host notified before the item's action runs.
            CloseExpansionPopupIfOpen();
            CloseWindow(null, null);
            selectedExpansion.FireClickEvent();
          }
        }
        else if (ListBoxResults.SelectedItem != null)
        {
          Search_Result.SearchResultListBoxItem selectedSearchItem = ListBoxResults.SelectedItem as Search_Result.SearchResultListBoxItem;
          TextBoxSearch.Text = selectedSearchItem.SearchResult.TextBoxReplaceText;
          PopupSearchResult.IsOpen = false;
          CloseWindow(null, null);
          selectedSearchItem.FireClickEvent();
        }

        e.Handled = true;
      }
      else if (e.Key == Key.Right)
      {
        // Right at the end of the text opens the sub-option popup; elsewhere it re-runs search and
        // completion for the current text.
        if (TextBoxSearch.SelectionStart == TextBoxSearch.Text.Length)
        {
          e.Handled = OpenExpansionPopupIfPossible();
        }
        else  // user is using right key to highlight choice in text box, we should just revert back in this case
        {
          userTypingFlag = true;
          TextBoxSearch_TextChanged(null, null);
        }
      }
      else if (e.Key == Key.Left)
      {
        if (TextBoxSearch.SelectionStart == TextBoxSearch.Text.Length)
        {
          // Closes any open popup; the second call finds none open and does nothing.
          e.Handled = CloseExpansionPopupIfOpen();
          CloseExpansionPopupIfOpen();
        }
      }
      else if (e.Key == Key.Back)
      {
        if (TextBoxSearch.Text != "")
        {
          // Backspace is done by hand so the deleting flag is set and completion is skipped; it
          // removes the character before the caret together with any selected text, and
          // keeps the text after them.
          deletingFlag = true;
          // With the caret at the start nothing is removed here and the TextBox handles the key
          // itself.
          if (TextBoxSearch.SelectionStart >= 1)
          {
            int caret = TextBoxSearch.SelectionStart;
            TextBoxSearch.Text = TextBoxSearch.Text.Substring(0, caret - 1) + TextBoxSearch.Text.Substring(caret + TextBoxSearch.SelectionLength);
            TextBoxSearch.SelectionStart = caret - 1;

            e.Handled = true;
            deletingFlag = true;
            TextBoxSearch_TextChanged(null, null);
          }
        }
      }
      else
      {
        // Any other key is treated as typing, so the resulting TextChanged searches and completes.
        userTypingFlag = true;
        CloseExpansionPopupIfOpen();
      }
    }

    // used only when an item in the lsitbox is clicked on
    protected void OpenExpansionPopupIfPossible(Object sender, EventArgs e)
    {
      // Right-click on an item: close any other open popup before opening this item's.
      CloseExpansionPopupIfOpen();
      OpenExpansionPopupIfPossible();
    }

    // attempts to open the expansion popup if it's possible
    private bool OpenExpansionPopupIfPossible()
    {
      Search_Result.SearchResultListBoxItem selectedItem = ListBoxResults.SelectedItem as Search_Result.SearchResultListBoxItem;
      // Only works while the dropdown is open and an item is selected.
      if (!PopupSearchResult.IsOpen || selectedItem == null)
        return false;

      Search_Result.SearchResultExpansionPopup expansionPopup = selectedItem.ExpansionPopup;

      if (expansionPopup == null)
        return false;

      // Adds the handler on every opening, so repeated openings of the same popup raise
      // CloseWindow more than once per click.
      expansionPopup.AttachCloseWindowEvent(new EventHandler(CloseWindow));
      expansionPopup.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;

      expansionPopup.PlacementTarget = selectedItem;
      expansionPopup.IsOpen = true;
      return true;
    }

    // determines whether or not the expansion popup is open currently
    private bool ExpansionPopupIsOpen()
    {
      Search_Result.SearchResultListBoxItem selectedItem = ListBoxResults.SelectedItem as Search_Result.SearchResultListBoxItem;
      if (!PopupSearchResult.IsOpen || selectedItem == null)
        return false;

      Search_Result.SearchResultExpansionPopup expansionPopup = selectedItem.ExpansionPopup;

      if (expansionPopup == null)
        return false;

      return expansionPopup.IsOpen;
    }

    // close it if it's open for any list box items, for those that are open
    // return true, otherwise return false
    private bool CloseExpansionPopupIfOpen()
    {
      bool isOpen = false;

      // Checks every item, not only the selected one, since selection may have moved since a popup
      // opened.
      foreach (Search_Result.SearchResultListBoxItem item in ListBoxResults.Items)
      {
        Search_Result.SearchResultExpansionPopup expansionPopup = item.ExpansionPopup;
        if (expansionPopup != null && expansionPopup.IsOpen)
        {
          expansionPopup.IsOpen = false;
          isOpen = true;
        }
      }

      return isOpen;
    }

    // gets expanded list box, null if it's not open
    private ListBox GetOpenExpansionListBox()
    {
      Search_Result.SearchResultListBoxItem selectedItem = ListBoxResults.SelectedItem as Search_Result.SearchResultListBoxItem;
      if (!PopupSearchResult.IsOpen || selectedItem == null)
        return null;

      Search_Result.SearchResultExpansionPopup expansionPopup = selectedItem.ExpansionPopup;

      if (expansionPopup == null || !expansionPopup.IsOpen)
        return null;

      return expansionPopup.ExpansionListBox;
    }

    // DONT delete function
    public void OpenResultPopupIfHasItems()
    {
      if (ListBoxResults.Items.Count > 0)
        PopupSearchResult.IsOpen = true;
    }

    public void TextBoxSearch_KeyDown(Object sender, KeyEventArgs e)
    {

    }
  }
}
