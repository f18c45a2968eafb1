/*
 * Main window that builds an in-memory search database, hands it to SearchBar and focuses the bar.
 * Three entry types are registered, each with a match engine and a result builder. Then one Bing
 * entry, one internet entry and seven bookmark entries are added; only the bookmark entries carry
 * data, a title. Pressing Escape closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SearchModule.Search_Database;
using SearchModule.Search_Bar;
using CalbeniaSearchModule.Bing_Search;
using CalbeniaSearchModule.Internet_Search;
using PrideTra;
using CalbeniaSearchModule.SearchDatabaseEntry_Types;
using CalbeniaSearchModule.Match_Engines;
using CalbeniaSearchModule.Result_Builders;

namespace CalbeniaSearchModule
{
	/// <summary>
	/// Interaction logic for Window1.xaml
	/// </summary>
	public partial class Window1 : Window
	{
		public Window1()
		{
			InitializeComponent();
			SetUpDummyData();
			SearchBar.FocusSearchBar();
		}

		private void SetUpDummyData()
		{
			SearchDatabase db = new SearchDatabase();
			// Each AddType call pairs an entry type with a match engine and a result builder; the
			// fourth argument is null for all three.
			db.AddType(typeof(BingSearchDatabaseEntry), new BingMatchEngine(), new BingSearchResultBuilder(), null);
			db.AddType(typeof(InternetSearchDatabaseEntry), new InternetMatchEngine(), new InternetSearchResultBuilder(), null);
			db.AddType(typeof(CalbeniaSearchDatabaseEntry), new CalbeniaMatchEngine(), new CalbeniaSearchResultBuilder(), null);
			db.AddEntry(new BingSearchDatabaseEntry());
			db.AddEntry(new InternetSearchDatabaseEntry());
			db.AddEntry(new CalbeniaSearchDatabaseEntry(CreateBookmark("test Calbenia")));
			db.AddEntry(new CalbeniaSearchDatabaseEntry(CreateBookmark("apple")));
			db.AddEntry(new CalbeniaSearchDatabaseEntry(CreateBookmark("application")));
			db.AddEntry(new CalbeniaSearchDatabaseEntry(CreateBookmark("apply for jobs")));
			db.AddEntry(new CalbeniaSearchDatabaseEntry(CreateBookmark("cats are better than dogs")));
			db.AddEntry(new CalbeniaSearchDatabaseEntry(CreateBookmark("chipmunks dancing")));
			db.AddEntry(new CalbeniaSearchDatabaseEntry(CreateBookmark("chocolate chip cookies")));
			SearchBar.SetSearchDatabase(db);
		}

		/// <summary>
		/// Sets only the title; every other Bookmark field keeps its default.
		/// </summary>
		private Bookmark CreateBookmark(string title)
		{
			Bookmark bookmark = new Bookmark();
			bookmark.title = title;
			return bookmark;
		}

		private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			// Any other key is ignored.
			if (e.Key == Key.Escape)
				Close();
		}
	}
}
