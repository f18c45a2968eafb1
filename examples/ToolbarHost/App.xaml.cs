using System.Windows;

namespace ToolbarHost
{
    public partial class App : Application
    {
    }
}
