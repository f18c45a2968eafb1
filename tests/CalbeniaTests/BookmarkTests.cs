/*
 * Checks the tooltip text that two bookmark types build from their XML. The top-ten tooltip lists
 * the URL, hit count, rank, number of users and percentage on separate lines.
 */
using PrideTra;
using Xunit;

namespace CalbeniaTests
{
    public class BookmarkTests
    {
        [Fact]
        public void TopTenAndRecentTooltipsPutTheirLinesAfterTheBaseTextOnLinesOfTheirOwn()
        {
            Top10Bookmark top = new Top10Bookmark("<bookmark><URL>http://a.example/</URL><ENCODEDURL>e</ENCODEDURL>"
                + "<HITCOUNT>5</HITCOUNT><HITCOUNTTOSORTBY>5</HITCOUNTTOSORTBY><RANK>1</RANK><NUMBEROFUSERS>2</NUMBEROFUSERS><PERCENTAGE>71</PERCENTAGE></bookmark>");
            Assert.Equal("URL: http://a.example/\nHit Count: 5\nRank: 1\nNumber of Users: 2\nPercentage: 71", top.TooltipText);

            RecentlyAddedBookmark recent = new RecentlyAddedBookmark("<bookmark><id>3</id><title>A</title><url>http://a.example/</url>"
                + "<created>2026-12-01</created><encoded>e</encoded><name>bob</name></bookmark>");
            // This tooltip ends with a newline after the date, and it leaves out the id, the
            // encoded value and the name.
            Assert.Equal("Title: A\nURL: http://a.example/\nDate Added: 2026-12-01\n", recent.TooltipText);
        }
    }
}
