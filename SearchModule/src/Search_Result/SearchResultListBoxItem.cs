using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace SearchModule.Search_Result {
  // SearchResultListBoxItem is intended to be inherented from instead of used
  public class SearchResultListBoxItem : ListBoxItem {
    protected Search_Engine.SearchResult searchResult; // this search result
    private SearchResultExpansionPopup expansionPopup; // holds the popup if there is a popup

    public Search_Engine.SearchResult SearchResult { get { return searchResult; } }
    public SearchResultExpansionPopup ExpansionPopup { get { return expansionPopup; } }

    public event EventHandler ItemClicked;
    public event EventHandler ItemRightClicked;

    // default constructor
    public SearchResultListBoxItem()
    {
    }

    // extending constructor
    public SearchResultListBoxItem(Search_Engine.SearchResult searchResult)
    {
      this.searchResult = searchResult;
      // Shares the result's popup, so closing it here closes it for the result too.
      expansionPopup = searchResult.ExpansionPopup;

      // The type's default handler runs on every click, ahead of handlers added later such as the
      // bar's CloseWindow.
      if (searchResult.EventHandlers != null && searchResult.EventHandlers.DefaultEventHandler != null)
        ItemClicked += searchResult.EventHandlers.DefaultEventHandler;
    }

    // calling this method will perform the click event (fire the items to do whatever
    // they are supposed to do on clicking)
    public void FireClickEvent()
    {
      // The sender passed to handlers is the SearchResult, not this item.
      if (ItemClicked != null)
        ItemClicked(searchResult, null);
    }

    public void FireRightClickEvent()
    {
      if (ItemRightClicked != null)
        ItemRightClicked(searchResult, null);
    }

    // default method of SearchResultListBoxItem, feel free to override this in the extending class
    // this function fires when the item is clicked on. This function is responsible for sending off
    // default and custom events for the item click, edit the function or make more with
    // different prefixes for different situations
    protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
    {
      // Fires on press in preview, before the ListBox updates its selection.
      FireClickEvent();

      base.OnPreviewMouseLeftButtonDown(e);
    }

    // default method of SearchResultListBoxItem, feel free to override this in the extending class
    // this function fires when the right button is pressed on the item. This function is
    // used to add the right click menu to this listBoxItem
    protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
    {
      // Selects the item first so the bar's popup logic, which reads SelectedItem, acts on it; the
      // event is then marked handled.
      IsSelected = true;
      FireRightClickEvent();

      e.Handled = true;
    }

    // creates a text block to be placed in the stack panel given a color
    protected TextBlock CreateTextBlock(string text, Brush color)
    {
      TextBlock textBlock = new TextBlock();

      textBlock.Text = text;
      textBlock.Foreground = color;

      return textBlock;
    }

    // creates an image to be placed in the stack panel given its path
    protected Image CreateImage(string imagePath)
    {
      // The path is resolved relative to the application; the image is fixed at 16 by 16.
      Image image = new Image();

      System.Windows.Media.Imaging.BitmapImage searchImage = new System.Windows.Media.Imaging.BitmapImage();
      searchImage.BeginInit();
      searchImage.UriSource = new System.Uri(imagePath, System.UriKind.Relative);
      searchImage.EndInit();

      image.Source = searchImage;
      image.Stretch = Stretch.Uniform;
      image.Width = 16;
      image.Height = 16;

      return image;
    }

    // splits the string up into parts by the split string
    // returns the list of words
    protected List<string> SplitStringByText(string s, string splitString)
    {
      List<string> words = new List<string>();

      // An empty splitString matches at index 0 every time without shortening s, so the loop never
      // ends.
      while (s.ToLower().IndexOf(splitString.ToLower()) >= 0)
      {
        int idx = s.ToLower().IndexOf(splitString.ToLower());
        words.Add(s.Substring(0, idx)); // add text before the letter
        s = s.Substring(idx); // remove text before the letter

        words.Add(s.Substring(0, splitString.Length)); // add the letter
        s = s.Substring(splitString.Length); // remove the letter
      }

      words.Add(s);

      return words;
    }
  }
}
