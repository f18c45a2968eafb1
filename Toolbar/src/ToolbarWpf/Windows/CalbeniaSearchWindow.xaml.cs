using System;
using System.Windows;
using System.Windows.Input;
using SearchModule.Search_Database;
using Toolbar.Managers;

namespace ToolbarWpf.Windows
{
	/// <summary>
	/// Quick search over the SearchManager's database. A chosen result closes the window; the
	/// HotKeyManager that shows it turns the close into hiding, so the window is reused.
	/// </summary>
	public partial class CalbeniaSearchWindow : Window
	{
		public CalbeniaSearchWindow( MasterManager masterManager )
		{
			InitializeComponent();

			SearchBar.CloseWindowEvent += new EventHandler( SearchBar_CloseWindowEvent );

			// HotKeyManager makes the window only once the database is ready; SearchManager.RefreshDatabase
			// hands a rebuilt one on.
			SetSearchDatabase( masterManager.SearchManager.SearchDatabase );
		}

		public void SetSearchDatabase( SearchDatabase searchDatabase )
		{
			SearchBar.SetSearchDatabase( searchDatabase );
		}

		/// <summary>
		/// The search bar can raise this more than once for one click, so only a visible window
		/// is closed.
		/// </summary>
		private void SearchBar_CloseWindowEvent( object sender, EventArgs e )
		{
			if( IsVisible )
				Close();
		}

		/// <summary>
		/// Focuses the search bar whenever the window comes to the front, so typing goes straight
		/// into it each time the window is shown.
		/// </summary>
		private void Window_Activated( object sender, EventArgs e )
		{
			SearchBar.FocusSearchBar();
		}

		/// <summary>
		/// Escape closes the window, as in the search module's own window.
		/// </summary>
		private void Window_KeyDown( object sender, KeyEventArgs e )
		{
			if( e.Key == Key.Escape )
				Close();
		}
	}
}
