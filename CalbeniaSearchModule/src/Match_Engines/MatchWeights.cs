namespace CalbeniaSearchModule.Match_Engines
{
    /// <summary>
    /// Holds the weights that each search result provider should take into account
    /// when calculating the match scores on their entries.
    /// </summary>
    public static class MatchWeights
    {
        /// <summary>
        /// Calbenia matches are weighted at 1, so their scores are used unscaled.
        /// </summary>
        public const double Calbenia = 1;
    }
}
