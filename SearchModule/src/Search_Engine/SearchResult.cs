using System;
using System.Linq;

namespace SearchModule.Search_Engine
{
  /// <summary>
  /// Base for one ranked result: its score, the text it puts in the search box, its optional
  /// sub-option popup and its click handlers.
  /// </summary>
  public abstract class SearchResult
  {
    /// <summary>
    /// When false, this result's text is left out of the common-prefix completion in the search
    /// bar.
    /// </summary>
    protected bool allowAutoSuggest; // if this option is set to false,
                                     // this search result will be ignored for
                                     // auto suggest

    protected double matchScore; // the match score this search result received from the match engine
    protected string originalSearchString; // the original search string from the user
    protected string textBoxReplaceText; // text that will go into the search bar if this is selected
    protected Type searchDatabaseEntryType; // type of the database entry that created this search result

    protected Search_Result.SearchResultExpansionPopup expansionPopup; // expansion popup that can be expanded
    protected Search_Result.SearchResultEventHandlers eventHandlers; // array of event handlers to hook into certain events

    public bool AllowAutoSuggest { get { return allowAutoSuggest; } }
    public double MatchScore { get { return matchScore; } }
    public string OriginalSearchString { get { return originalSearchString; } }
    public string TextBoxReplaceText { get { return textBoxReplaceText; } }
    public Type SearchDatabaseEntryType { get { return searchDatabaseEntryType; } }
    public Search_Result.SearchResultExpansionPopup ExpansionPopup { get { return expansionPopup; } }
    public Search_Result.SearchResultEventHandlers EventHandlers { get { return eventHandlers; } }

    public SearchResult(double matchScore, string originalSearchString, string textBoxReplaceText, Type searchDatabaseEntryType, Search_Result.SearchResultEventHandlers eventHandlers)
    {
      this.matchScore = matchScore;
      this.originalSearchString = originalSearchString;
      this.textBoxReplaceText = textBoxReplaceText;
      this.searchDatabaseEntryType = searchDatabaseEntryType;
      this.eventHandlers = eventHandlers;

      // Called from the base constructor, so an override runs before the derived constructor body;
      // it can only rely on the fields assigned above.
      SetupExpansionPopup();
    }

    // this method is responsible for building the expansion popup and assigning it
    // to the variable expansionPopup. If this is null, no expansion arrow will appear on screen.
    protected abstract void SetupExpansionPopup();

    // A search result needs to be able to create a list box item to be placed in the ResultListBox
    // in the search bar.
    public abstract Search_Result.SearchResultListBoxItem GetSearchResultListBoxItem();
  }
}
