using System.Windows.Forms;

namespace Common
{
    /// <summary>
    /// Message boxes with the program's title.
    /// </summary>
    public static class Msg
    {
        public static void ShowInformation(string msg)
        {
            MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
