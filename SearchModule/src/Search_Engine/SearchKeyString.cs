namespace SearchModule.Search_Engine
{
  /// <summary>
  /// A string an entry can be matched on, with its own score; 1.0 is the default and maximum.
  /// </summary>
  public class SearchKeyString
  {
    public const double DefaultMatchScore = 1.0; // max match score for a key string
    private string keyString; // string used for matching with user search query
    private double matchScore; // matchScore of this specific key string
    
    public string KeyString { get { return keyString; } }
    public double MatchScore { get { return matchScore; } }

    public SearchKeyString(string keyString, double matchScore)
    {
      this.keyString = keyString;
      this.matchScore = matchScore;
    }

    public SearchKeyString(string keyString)
    {
      this.keyString = keyString;
      this.matchScore = DefaultMatchScore;
    }
  }
}
