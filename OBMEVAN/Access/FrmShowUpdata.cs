/*
 * Small top-most tool window telling the user that data is waiting to be sent to devices. One
 * instance is kept in m_instance and is recreated once it has been disposed. The window sits in
 * the bottom-right corner of the primary screen's working area, and ShowEx may be called from any
 * thread.
 */
using System.Drawing;
using System.Windows.Forms;

namespace OBMEVAN.Access
{
    /// <summary>
    /// 提示: 有数据等待下发到设备
    /// </summary>
    public class FrmShowUpdata : Form
    {
        private static FrmShowUpdata m_instance = null;

        public static FrmShowUpdata Instance
        {
            get
            {
                // Closing a shown form disposes it, so the next access builds a fresh window.
                if (m_instance == null || m_instance.IsDisposed)
                {
                    m_instance = new FrmShowUpdata();
                }
                return m_instance;
            }
        }

        private FrmShowUpdata()
        {
            this.Name = "FrmShowUpdata";
            this.Text = "";
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.StartPosition = FormStartPosition.Manual;
            this.ClientSize = new Size(260, 60);
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // Width and Height are read after ClientSize is set, so the border is included and the
            // whole window stays inside the working area.
            this.Location = new Point(area.Right - this.Width, area.Bottom - this.Height);
            Label lblInfo = new Label();
            lblInfo.Dock = DockStyle.Fill;
            lblInfo.TextAlign = ContentAlignment.MiddleCenter;
            lblInfo.Text = global::Utils.ShowMsgInfos.GetInfo("SDataWaitingToDevice", "有数据等待下发到设备");
            this.Controls.Add(lblInfo);
        }

        /// <summary>
        /// 显示提示
        /// </summary>
        public void ShowEx()
        {
            // On another thread the call is re-run, blocking, on the thread that owns the form's
            // handle.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(ShowEx));
                return;
            }
            this.Show();
        }
    }
}
