using System.Windows.Forms;

namespace Library
{
    /// <summary>
    /// Base of the windows that open as children of the main MDI window.
    /// </summary>
    public class frmBaseChild : Form
    {
    }
}
