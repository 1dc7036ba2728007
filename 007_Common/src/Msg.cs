/*
 * Shows modal Windows Forms message boxes, each kind with its own fixed Chinese caption, buttons
 * and icon: information, warning, a yes/no question, and an exception's message.
 */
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

        public static void Warning(string msg)
        {
            MessageBox.Show(msg, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static bool AskQuestion(string msg)
        {
            // True only when the box returns Yes; any other result gives false.
            return MessageBox.Show(msg, "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public static void ShowException(System.Exception ex)
        {
            // Only the exception's Message is shown, without its type, stack trace or inner
            // exception.
            MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
