using System;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;

namespace SearchModule.Search_Result
{
  /// <summary>
  /// One sub-option in an expansion popup; clicking it raises ItemClicked with the parent result as
  /// sender.
  /// </summary>
  public class SearchResultExpansionListBoxItem : ListBoxItem
  {
    protected Search_Engine.SearchResult result;

    public event EventHandler ItemClicked;
    
    // default constructor
    public SearchResultExpansionListBoxItem(Search_Engine.SearchResult result)
    {
      this.result = result;
    }

    public Search_Engine.SearchResult Result { get { return result; } }

    // calling this method will perform the click event (fire the items to do whatever
    // they are supposed to do on clicking)
    public void FireClickEvent()
    {
      if (ItemClicked != null)
        ItemClicked(result, null);
    }

    // default method of SearchResultExpansionListBoxItem, feel free to override this in the extending class
    // this function fires when the item is clicked on.
    protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
    {
      // Fires on press in preview, before selection changes.
      FireClickEvent();
      base.OnPreviewMouseLeftButtonDown(e);
    }

    // makes this class unable to be clicked with right button
    protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
    {
      // Marked handled so a right-click does nothing here.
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
  }
}
