using System.Windows;

namespace CalbeniaSearchModule
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		/// <summary>
		/// The startup window comes from StartupUri in App.xaml, so nothing is built here.
		/// </summary>
		public App()
		{ }
	}
}
