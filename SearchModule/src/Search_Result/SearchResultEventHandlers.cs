/*
 * Carries the handler each result's list item attaches to ItemClicked, if not null.
 */
using System;

namespace SearchModule.Search_Result
{
  public class SearchResultEventHandlers
  {
    public EventHandler DefaultEventHandler { get; set; }
    
    public SearchResultEventHandlers(EventHandler defaultEventHandler)
    {
      DefaultEventHandler = defaultEventHandler;
    }
  }
}
