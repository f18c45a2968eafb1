/*
 * Handler set for bookmark results. The default handler goes to the base class; the open, edit and
 * send handlers are kept in settable properties, so callers can swap them later.
 */
using System;
using SearchModule.Search_Result;

namespace CalbeniaSearchModule.Calbenias_Search
{
	public class CalbeniaSearchResultEventHandlers : SearchResultEventHandlers
	{
		public EventHandler OpenCalbeniaHandler { get; set; }
		public EventHandler EditCalbeniaHandler { get; set; }
		public EventHandler SendCalbeniaHandler { get; set; }

		public CalbeniaSearchResultEventHandlers(	EventHandler defaultEventHandler, 
													EventHandler openCalbeniaHandler, 
													EventHandler editCalbeniaHandler,
													EventHandler sendCalbeniaHandler )
			: base(defaultEventHandler)
		{
			OpenCalbeniaHandler = openCalbeniaHandler;
			EditCalbeniaHandler = editCalbeniaHandler;
			SendCalbeniaHandler = sendCalbeniaHandler;
		}
	}
}
