using System;
using System.Collections.Generic;

namespace SearchModule.Search_Database
{
  /// <summary>
  /// Holds searchable entries and, per entry type, the match engine, result builder and event
  /// handlers used for them.
  /// </summary>
  public class SearchDatabase
  {
    public List<SearchDatabaseEntry> Entries { get { return entries; } }

    private List<SearchDatabaseEntry> entries = new List<SearchDatabaseEntry>(); 
    private Dictionary<Type, Search_Engine.IMatchEngine> matchEngines = new Dictionary<Type, Search_Engine.IMatchEngine>();
    private Dictionary<Type, Search_Engine.SearchResultBuilder> resultBuilders = new Dictionary<Type, Search_Engine.SearchResultBuilder>();
    private Dictionary<Type, Search_Result.SearchResultEventHandlers> resultEventHandlers = new Dictionary<Type, Search_Result.SearchResultEventHandlers>();

    /// <summary>
    /// Reassigns the list already created by the field initializer; either alone gives an empty
    /// list.
    /// </summary>
    public SearchDatabase()
    {
      entries = new List<SearchDatabaseEntry>();
    }
    
    // This function is used to add a database entry to the search database.
    // Only add the database entries after you've called AddType for the type of database entry you want to add.
    public void AddEntry(SearchDatabaseEntry entry)
    {
      entries.Add(entry);
    }

    // This function is used to add a specific database entry type to the search database.
    // You must tell the search system what match engine, result builder, and optional event handlers
    // it should use for this database entry type on search results.
    // Only add a new database entry type before you've already started adding database entries to the database.
    public void AddType(Type databaseEntryType, Search_Engine.IMatchEngine matchEngine, Search_Engine.SearchResultBuilder resultBuilder, Search_Result.SearchResultEventHandlers eventHandlers)
    {
      // Calling AddType again for a type replaces all three registrations instead of throwing on a
      // duplicate key.
      if (!matchEngines.ContainsKey(databaseEntryType))
        matchEngines.Add(databaseEntryType, matchEngine);
      else
        matchEngines[databaseEntryType] = matchEngine;

      if (!resultBuilders.ContainsKey(databaseEntryType))
        resultBuilders.Add(databaseEntryType, resultBuilder);
      else
        resultBuilders[databaseEntryType] = resultBuilder;

      if (!resultEventHandlers.ContainsKey(databaseEntryType))
        resultEventHandlers.Add(databaseEntryType, eventHandlers);
      else
        resultEventHandlers[databaseEntryType] = eventHandlers;
    }

    public Search_Engine.IMatchEngine GetMatchEngine(Type databaseEntryType)
    {
      // An unregistered type gives null, which Search treats as "skip this entry".
      if (matchEngines.ContainsKey(databaseEntryType))
        return matchEngines[databaseEntryType];

      return null;
    }

    public Search_Engine.SearchResultBuilder GetResultBuilder(Type databaseEntryType)
    {
      if (resultBuilders.ContainsKey(databaseEntryType))
        return resultBuilders[databaseEntryType];

      return null;
    }

    public Search_Result.SearchResultEventHandlers GetResultEventHandlers(Type databaseEntryType)
    {
      // Checks resultBuilders but reads resultEventHandlers; AddType always fills both together,
      // so the keys match whenever AddType alone registers types.
      if (resultBuilders.ContainsKey(databaseEntryType))
        return resultEventHandlers[databaseEntryType];

      // Null here means the result gets no default click handler.
      return null;
    }
  }
}
