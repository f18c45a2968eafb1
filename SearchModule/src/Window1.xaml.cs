using System.Windows;
using System.Windows.Controls;

namespace SearchModule {
  /// <summary>
  /// Interaction logic for Window1.xaml
  /// </summary>

  public partial class Window1 : Window {
    /// <summary>
    /// Loads the window's XAML content.
    /// </summary>
    public Window1() {
      InitializeComponent();
    }
  }
}
