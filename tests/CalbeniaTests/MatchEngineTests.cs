/*
 * Checks the scores that the three match engines give to small entries built by the two helpers.
 * In the bookmark and buddy engines, each field that contains the query, ignoring case, adds the
 * query's length to the score. A field that equals the query scores double.MaxValue, and an entry
 * of the other kind scores zero. The internet engine scores text on its own, without an entry.
 */
using System;
using CalbeniaSearchModule.Buddies_Search;
using CalbeniaSearchModule.Internet_Search;
using CalbeniaSearchModule.Match_Engines;
using CalbeniaSearchModule.SearchDatabaseEntry_Types;
using PrideTra;
using Xunit;

namespace CalbeniaTests
{
    public class MatchEngineTests
    {
        private static CalbeniaSearchDatabaseEntry BookmarkEntry(string title, string description, string url)
        {
            Bookmark bookmark = new Bookmark();
            bookmark.title = title;
            bookmark.description = description;
            bookmark.url = url;
            return new CalbeniaSearchDatabaseEntry(bookmark);
        }

        private static BuddySearchDatabaseEntry BuddyEntry(string name, string nickname)
        {
            Buddy buddy = new Buddy();
            buddy.name = name;
            buddy.nickname = nickname;
            return new BuddySearchDatabaseEntry(buddy);
        }

        [Fact]
        public void CalbeniaMatchEngineAddsTheQueryLengthPerContainingFieldAndRanksExactMatchesHighest()
        {
            CalbeniaMatchEngine engine = new CalbeniaMatchEngine();

            // Case is ignored: APP is found in the title and in the URL, so 3 + 3 = 6. The word
            // fruit does not contain it.
            Assert.Equal(6, engine.GetMatchScore("APP", BookmarkEntry("Apple", "fruit", "http://apple.com")));
            // app is found in all three fields, so 3 × 3 = 9.
            Assert.Equal(9, engine.GetMatchScore("app", BookmarkEntry("apple", "an app", "http://apple.com")));
            // A title that equals the query, ignoring case, outranks any sum.
            Assert.Equal(double.MaxValue, engine.GetMatchScore("apple", BookmarkEntry("Apple", "", "")));
            Assert.Equal(double.MaxValue, engine.GetMatchScore("http://apple.com", BookmarkEntry("Apple", "", "http://apple.com")));
            Assert.Equal(0, engine.GetMatchScore("pear", BookmarkEntry("Apple", "fruit", "http://apple.com")));
            // This engine gives a buddy entry 0, even though both of its names contain al.
            Assert.Equal(0, engine.GetMatchScore("al", BuddyEntry("alan", "alex")));
        }

        [Fact]
        public void BuddyMatchEngineAddsTheQueryLengthPerContainingNameAndRanksExactMatchesHighest()
        {
            BuddyMatchEngine engine = new BuddyMatchEngine();

            // AL is in both alan and alex, so 2 + 2 = 4.
            Assert.Equal(4, engine.GetMatchScore("AL", BuddyEntry("alan", "alex")));
            Assert.Equal(2, engine.GetMatchScore("an", BuddyEntry("alan", "bob")));
            // A null nickname adds nothing, so only alan counts and the score is 2.
            Assert.Equal(2, engine.GetMatchScore("an", BuddyEntry("alan", null)));
            Assert.Equal(double.MaxValue, engine.GetMatchScore("Bob", BuddyEntry("robert", "bob")));
            Assert.Equal(double.MaxValue, engine.GetMatchScore("robert", BuddyEntry("Robert", "bob")));
            Assert.Equal(0, engine.GetMatchScore("zed", BuddyEntry("alan", "alex")));
            // The buddy engine gives a bookmark entry 0 in the same way.
            Assert.Equal(0, engine.GetMatchScore("al", BookmarkEntry("alan", "", "")));
        }

        [Fact]
        public void InternetMatchEngineScoresOnlyTextThatLooksLikeAnAddress()
        {
            InternetMatchEngine engine = new InternetMatchEngine();

            // No entry is needed. example.com scores Int32.MaxValue, while a bare word and text
            // with a space score 0, even when the text holds a dot.
            Assert.Equal(Int32.MaxValue, engine.GetMatchScore("example.com", null));
            Assert.Equal(0, engine.GetMatchScore("http", null));
            Assert.Equal(0, engine.GetMatchScore("version 1.2", null));
        }
    }
}
