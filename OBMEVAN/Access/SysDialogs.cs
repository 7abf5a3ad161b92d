/*
 * Wraps MessageBox so that each prompt uses the application's product name as its caption, with a
 * fixed icon for warning, information or question. Only ShowQueseMessage lets the caller choose
 * the buttons and the default button, and returns which button was pressed.
 */
using System.Windows.Forms;

namespace OBMEVAN.Access
{
    /// <summary>
    /// 系统提示框
    /// </summary>
    public static class SysDialogs
    {
        /// <summary>
        /// 警告
        /// </summary>
        public static void ShowWarningMessage(string msg)
        {
            MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 提示
        /// </summary>
        public static void ShowInfoMessage(string msg)
        {
            MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 询问
        /// </summary>
        public static DialogResult ShowQueseMessage(string msg, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(msg, Application.ProductName, buttons, MessageBoxIcon.Question, defaultButton);
        }
    }
}
