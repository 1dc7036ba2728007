using System.Windows.Forms;

namespace Core.Interfaces
{
    /// <summary>
    /// The main MDI window that child forms open in.
    /// </summary>
    public interface IMdiForm
    {
        Form[] MdiChildren { get; }
    }
}
