/*
 * Dialog that lists the users matched by a SQL where clause, each with an unchecked box, and
 * reports the ones the user checks. m_lstUser and the DataTable rows are built in the same order,
 * so row i maps to m_lstUser[i]. On OK the checked users go to SelectUserEvent and the form closes
 * with DialogResult.OK. Cancel closes without raising the event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using OBMEVAN.Data.BLL;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Access.personnel
{
    /// <summary>
    /// 选择人员后的通知
    /// </summary>
    public delegate void SelectUserHandler(List<UserInfo> lstUser);

    /// <summary>
    /// 多选人员: 列出符合条件的人员, 勾选后确定
    /// </summary>
    public class SelectedMultiPersonnelForm : Form
    {
        private UserInfoBll m_bll = new UserInfoBll(MainForm._ia);
        private List<UserInfo> m_lstUser = null;
        private DataGridView grdUser;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// 确定时触发(窗体仍打开)
        /// </summary>
        public event SelectUserHandler SelectUserEvent;

        public SelectedMultiPersonnelForm(string sqlWhere)
        {
            InitializeComponent();
            m_lstUser = m_bll.GetModelList(sqlWhere, false);
            DataTable dt = new DataTable();
            dt.Columns.Add("check", typeof(bool));
            dt.Columns.Add("BadgeNumber", typeof(string));
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("CardNo", typeof(string));
            foreach (UserInfo user in m_lstUser)
            {
                // The row order here sets the index mapping that btnOK_Click relies on.
                dt.Rows.Add(false, user.BadgeNumber, user.Name, user.CardNo);
            }
            grdUser.DataSource = dt;
            global::Utils.LanguageHelper.LocaleForm(this, this.Name);
        }

        private void InitializeComponent()
        {
            this.grdUser = new DataGridView();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.grdUser.Name = "grdUser";
            this.grdUser.Location = new Point(8, 8);
            this.grdUser.Size = new Size(464, 300);
            this.grdUser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdUser.AllowUserToAddRows = false;
            this.grdUser.AllowUserToDeleteRows = false;
            this.grdUser.RowHeadersVisible = false;
            this.grdUser.AutoGenerateColumns = false;
            this.grdUser.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "colCheck", DataPropertyName = "check", HeaderText = "", Width = 40 });
            this.grdUser.Columns.Add(new DataGridViewTextBoxColumn() { Name = "colPin", DataPropertyName = "BadgeNumber", HeaderText = "工号", ReadOnly = true });
            this.grdUser.Columns.Add(new DataGridViewTextBoxColumn() { Name = "colName", DataPropertyName = "Name", HeaderText = "姓名", ReadOnly = true });
            this.grdUser.Columns.Add(new DataGridViewTextBoxColumn() { Name = "colCardNo", DataPropertyName = "CardNo", HeaderText = "卡号", ReadOnly = true });
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "确定";
            this.btnOK.Location = new Point(316, 318);
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "取消";
            this.btnCancel.Location = new Point(397, 318);
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(480, 350);
            this.Controls.AddRange(new Control[] { this.grdUser, this.btnOK, this.btnCancel });
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "SelectedMultiPersonnelForm";
            this.Text = "选择人员";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // EndEdit commits a pending check-box click, so the last row toggled is counted.
            grdUser.EndEdit();
            DataTable dt = (DataTable)grdUser.DataSource;
            List<UserInfo> lstSelected = new List<UserInfo>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["check"] is bool && (bool)dt.Rows[i]["check"])
                {
                    // Sorting the grid reorders only the view, not dt.Rows, so index i still
                    // matches m_lstUser.
                    lstSelected.Add(m_lstUser[i]);
                }
            }
            if (SelectUserEvent != null)
            {
                // With no box checked, handlers receive an empty list.
                SelectUserEvent(lstSelected);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
