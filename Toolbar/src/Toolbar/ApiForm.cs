using System.Windows.Forms;
using Toolbar.Managers;

namespace Toolbar
{
    /// <summary>
    /// Base of the toolbar's Windows Forms dialogs. Holds the master manager through which a dialog
    /// reads the settings, queues and sends requests and opens pages in the browser.
    /// </summary>
    public class ApiForm : Form
    {
        protected MasterManager masterManager;

        public ApiForm( MasterManager masterManager )
        {
            this.masterManager = masterManager;
        }
    }
}
