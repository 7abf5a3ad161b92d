/*
 * Dialog that creates or renames one multi-card door group through AccMorecardempGroupBll. A
 * positive id loads the existing record and fills the name box. Zero, a negative id, or an id with
 * no record leaves m_model null, so OK adds a new group. On OK the trimmed name must be non-empty
 * and not used by another group. The record is then added or updated, RefreshDataEvent fires, and
 * the dialog closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OBMEVAN.Data.BLL;
using OBMEVAN.Data.Model;

namespace OBMEVAN.Access.door
{
    /// <summary>
    /// 新增或编辑多卡开门人员组(组名称)
    /// </summary>
    public class MultiCardOpenGroupEdit : Form
    {
        private int m_groupId = 0;
        private AccMorecardempGroupBll m_bll = new AccMorecardempGroupBll(MainForm._ia);
        private AccMorecardempGroup m_model = null;
        private Label lblName;
        private TextBox txtName;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// 保存后刷新列表
        /// </summary>
        public event EventHandler RefreshDataEvent;

        /// <summary>
        /// groupId 为 0 时新增
        /// </summary>
        public MultiCardOpenGroupEdit(int groupId)
        {
            InitializeComponent();
            m_groupId = groupId;
            if (m_groupId > 0)
            {
                // If GetModel finds nothing, m_model stays null and the dialog behaves as a new
                // group.
                m_model = m_bll.GetModel(m_groupId);
            }
            if (m_model != null)
            {
                txtName.Text = m_model.group_name;
            }
            // Localisation runs after the controls exist and is keyed by the form's Name.
            global::Utils.LanguageHelper.LocaleForm(this, this.Name);
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.txtName = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.lblName.Name = "lblName";
            this.lblName.Text = "组名称";
            this.lblName.Location = new Point(20, 24);
            this.lblName.AutoSize = true;
            this.txtName.Name = "txtName";
            this.txtName.Location = new Point(100, 20);
            this.txtName.Size = new Size(200, 21);
            this.txtName.MaxLength = 50;
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "确定";
            this.btnOK.Location = new Point(130, 64);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "取消";
            this.btnCancel.Location = new Point(220, 64);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(330, 104);
            this.Controls.AddRange(new Control[] { this.lblName, this.txtName, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "MultiCardOpenGroupEdit";
            this.Text = "人员组";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            if (name == "")
            {
                SysDialogs.ShowWarningMessage(global::Utils.ShowMsgInfos.GetInfo("SGroupNameNotNull", "组名称不能为空"));
                return;
            }
            // The duplicate check is skipped when an existing group keeps its own name. Saving "A"
            // unchanged passes, while renaming it to "B" when a group "B" already exists is
            // refused.
            if ((m_model == null || m_model.group_name != name) && m_bll.Exists(name))
            {
                SysDialogs.ShowWarningMessage(global::Utils.ShowMsgInfos.GetInfo("SGroupNameExists", "组名称已存在"));
                return;
            }
            if (m_model == null)
            {
                m_model = new AccMorecardempGroup();
                m_model.create_time = DateTime.Now;
                // A new group gets the same creation and change time.
                m_model.change_time = m_model.create_time;
                m_model.group_name = name;
                m_bll.Add(m_model);
            }
            else
            {
                m_model.change_time = DateTime.Now;
                m_model.group_name = name;
                m_bll.Update(m_model);
            }
            if (RefreshDataEvent != null)
            {
                // Listeners are notified before the dialog closes, while the saved model is still
                // held here.
                RefreshDataEvent(this, EventArgs.Empty);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
