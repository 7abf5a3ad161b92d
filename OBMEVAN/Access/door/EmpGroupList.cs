/*
 * Lists multi-card employee groups in a left grid and the employees of the focused group in a
 * right grid, and lets the user create, edit and delete groups and add or remove members. The
 * constructor's Load handler binds the gender and department lookups before loading groups, and
 * focusing a group row loads its members through LoadGroupEmp. Deleting a group and changing its
 * membership run on a thread-pool worker. The worker rewrites morecard_group_id for the affected
 * users in batches of 500, then sends the affected users to each device linked to an access-level
 * door group, and finally reloads the grids on the UI thread. Both bound tables get an added
 * boolean "check" column, and the edit and delete actions act only on the rows where it is true.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using OBMEVAN.Data.BLL;
using System.Threading;
using OBMEVAN.Utils;
using OBMEVAN.Data.Model;
using OBMEVAN.Access.personnel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace OBMEVAN.Access.door
{
    /// <summary>
    /// User control with two grids in a split container: groups on the left bound to dtGroup, and
    /// members of the focused group on the right bound to dtEmp. Both views share the same
    /// check-box drawing and click handlers.
    /// </summary>
    public class EmpGroupList : UserControl
    {
        /// <summary>
        /// Shared wait/progress form. The worker threads drive it from 0 to 100: 0–40 while user
        /// rows are updated, 40–90 across devices, and 100 when done. It is always hidden in the
        /// worker's finally block.
        /// </summary>
        WaitForm m_wait = WaitForm.Instance;
        /// <summary>
        /// Gender lookup table built by LoadGender, with one "value"/"text" row per configured code
        /// plus a final row whose value is empty.
        /// </summary>
        private DataTable dtGender = null;
        /// <summary>
        /// Department table from DepartmentsBll, bound to lueDepartment. It stays null if the query
        /// returns no tables.
        /// </summary>
        private DataTable dtDepartment = null;
        /// <summary>
        /// Group rows shown in grd_view. LoadAllEmpGroup gives it a "check" column, which
        /// btn_edit_Click and btn_delete_Click read with Select("check=true").
        /// </summary>
        private DataTable dtGroup = null;
        /// <summary>
        /// Re-entrancy guard for btn_edit_Click. It is set on entry and cleared on every return
        /// path and after the edit dialog closes, so a second click or double-click during the
        /// modal dialog does nothing.
        /// </summary>
        private bool bolIsEditing = false;
        /// <summary>
        /// True only while grd_mainView_DoubleClick is calling btn_edit_Click. It makes editing use
        /// the focused row instead of the checked rows and suppresses the warning dialogs.
        /// </summary>
        private bool _isDoubleClick = false;
        /// <summary>
        /// Members of the currently focused group, bound to gridControl1. btnDeleteEmp_Click reads
        /// its checked rows, and grd_mainView_FocusedRowChanged empties it when no group row is
        /// focused.
        /// </summary>
        private DataTable dtEmp = null;

        /// <summary>
        /// Used by LoadGroupEmp on the UI thread. The worker lambdas create their own local
        /// UserInfoBll instances instead.
        /// </summary>
        private UserInfoBll userBll = new UserInfoBll(MainForm._ia);
        /// <summary>
        /// Group id captured by btnAddEmp_Click for frmSelectUser_SelectUserEvent to use after the
        /// picker reports its selection. The -1 start value, or any id of 0 or less, makes that
        /// handler do nothing.
        /// </summary>
        private int selectid = -1;

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ToolStrip MenuPanelEx;
        private System.Windows.Forms.ToolStripButton btn_add;
        private System.Windows.Forms.ToolStripButton btn_edit;
        private System.Windows.Forms.ToolStripButton btn_delete;
        private DevExpress.XtraGrid.GridControl grd_view;
        private DevExpress.XtraGrid.Views.Grid.GridView grd_mainView;
        private DevExpress.XtraGrid.Columns.GridColumn column_check;
        private DevExpress.XtraGrid.Columns.GridColumn colGroupName;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnAddEmp;
        private System.Windows.Forms.ToolStripButton btnDeleteEmp;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn colCheck_Emp;
        private DevExpress.XtraGrid.Columns.GridColumn colPin;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colLastName;
        private DevExpress.XtraGrid.Columns.GridColumn colGender;
        private DevExpress.XtraGrid.Columns.GridColumn colCardNo;
        private DevExpress.XtraGrid.Columns.GridColumn colDepartment;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit lueGender;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit lueDepartment;

        public EmpGroupList()
        {
            // The designer layout must exist before the skin, image lists and localization below
            // can touch the buttons and columns.
            InitializeComponent();
            // Data loading is deferred to Load and runs in this order so the gender and department
            // lookups already have data sources before the group grid and, through it, the member
            // grid are filled.
            Load += new EventHandler((sender, e) =>
            {
                LoadGender();
                LoadDepartment();
                LoadAllEmpGroup();
                
            });

            // Swaps toolbar images according to the configured skin. This runs before
            // localization, so only images and colours change here, not texts.
            ChangeSkin();
            // The column names passed here match the Name values of the check columns, which
            // CustomDrawCell and CustomDrawColumnHeader forward to DevExpressHelper as
            // e.Column.Name.
            DevExpressHelper.InitImageList(gridView1, "colCheck_Emp");
            DevExpressHelper.InitImageList(grd_mainView, "column_check");
            // In the "zh-CHS" language the last-name column is hidden. In every other language it
            // keeps the designer's Visible = true.
            if (global::Utils.LanguageHelper.Lang == "zh-CHS")
            {
                colLastName.Visible = false;
            }
            // Localization runs last, over the control's final state, keyed by this control's Name
            // ("EmpGroupList").
            global::Utils.LanguageHelper.LocaleForm(this, this.Name);
        }

        private void ChangeSkin()
        {
            // Only skin options 1 and 2 are handled. Any other value keeps the images loaded from
            // resources in InitializeComponent.
            switch (ConfigManager.SkinParameters.SkinOption)
            {
                case 1: //蛋壳青
                    btn_add.Image = ResourceIPC.add;
                    btn_delete.Image = ResourceIPC.delete;
                    btn_edit.Image = ResourceIPC.edit;
                    btnAddEmp.Image = ResourceIPC.add;
                    btnDeleteEmp.Image = ResourceIPC.delete;
                    break;
                case 2: //明亮灰
                    // Option 2 also recolours the toolbar and the split container and sets the
                    // toolbar height to 37 pixels, against the designer's 38.
                    MenuPanelEx.BackColor = System.Drawing.Color.FromArgb(220, 223, 226);
                    MenuPanelEx.Size = new System.Drawing.Size(684, 37);
                    btn_add.Image = ResourceNewUI._32_新增;
                    btn_delete.Image = ResourceNewUI._32_删除;
                    btn_edit.Image = ResourceNewUI._32_编辑;
                    btnAddEmp.Image = ResourceNewUI._32_新增;
                    btnDeleteEmp.Image = ResourceNewUI._32_删除;
                    splitContainer1.BackColor = System.Drawing.Color.FromArgb(198, 255, 198);
                    break;
            }
        }
        
        /// <summary>
        /// 权限检测
        /// </summary>
        private void CheckPermission()
        {
            // This only ever disables buttons. Because LoadAllEmpGroup and LoadGroupEmp re-enable
            // buttons from the row counts, both call this afterwards so a user without control
            // permission never keeps an enabled button.
            if (!ConfigManager.SysInfos.IsOwerControlPermission(ConfigManager.SysInfos.AccessLevel))
            {
                btn_add.Enabled = false;
                btn_delete.Enabled = false;
                btn_edit.Enabled = false;
                btnAddEmp.Enabled = false;
                btnDeleteEmp.Enabled = false;
            }
        }

        #region 界面绘制
        /// <summary>
        /// Shared by both grid views (gridView1 is wired to these handlers in InitializeComponent).
        /// Only cells of the column bound to field "check" are custom drawn. Other columns fall
        /// through to default drawing.
        /// </summary>
        private void grd_mainView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (e.Column != null && e.Column.FieldName == "check")
            {
                DevExpressHelper.CustomDrawCell(sender, e, e.Column.Name);
            }
        }

        /// <summary>
        /// Same filter as the cell handler: only the "check" column's header gets the custom
        /// check-box header drawing, identified by the column's Name.
        /// </summary>
        private void grd_mainView_CustomDrawColumnHeader(object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column != null && e.Column.FieldName == "check")
            {
                DevExpressHelper.CustomDrawColumnHeader(sender,e,e.Column.Name);
            }
        }

        /// <summary>
        /// Shared click handler for both views. DevExpressHelper toggles the "check" field for the
        /// clicked cell or header, which sets the flags that the Select("check=true") calls later
        /// read.
        /// </summary>
        private void grd_mainView_Click(object sender, EventArgs e)
        {
            DevExpressHelper.ClickGridCheckBox(sender, "check");
        }

        #endregion 界面绘制

        #region 数据初始化

        /// <summary>
        /// 初始化性别
        /// </summary>
        private void LoadGender()
        {
            // Gender options come from the language configuration as a dictionary of dictionaries.
            // Only the inner dictionary under key "0" is used, mapping a gender code to its
            // display text.
            try
            {
                //读取初始化值
                Dictionary<string, Dictionary<string, string>> gender = global::Utils.LanguageHelper.GetComboxInfo("gender");
                // With no stored entry, the defaults M and F are written back and saved, so later
                // loads read them from the configuration instead of reseeding.
                if (gender == null || gender.Count == 0)
                {
                    //若配置文件没有可用的初始值，则赋值后续使用到的值，同时保存到配置文件中
                    gender = new Dictionary<string, Dictionary<string, string>>();
                    Dictionary<string, string> keyValue = new Dictionary<string, string>();
                    keyValue.Add("M", "男");
                    keyValue.Add("F", "女");
                    gender.Add("0", keyValue);
                    global::Utils.LanguageHelper.SetComboxInfo("gender", gender);
                    //保存在配置文件中
                    global::Utils.LanguageHelper.Save();
                }

                //处理显示使用的内容
                dtGender = new DataTable();
                dtGender.Columns.Add("value", typeof(string));
                dtGender.Columns.Add("text", typeof(string));
                DataRow drItem;
                //后续下拉列表框  编辑时，默认显示的文本
                string defaultEditText = "";
                // If the stored dictionary has no "0" entry, this indexer throws, the catch shows
                // the message, and lueGender stays without a data source.
                foreach (KeyValuePair<string, string> kvp in gender["0"])
                {
                    drItem = dtGender.NewRow();
                    // Codes are stored upper-cased, so a configured key "m" or "M" both give the
                    // value "M".
                    drItem["value"] = kvp.Key.ToUpper();
                    drItem["text"] = kvp.Value;

                    // The text of the "m" code, matched case-insensitively, becomes the text for
                    // the empty-value row added after the loop. If no key is "m", that row's text
                    // stays empty.
                    if (kvp.Key.ToLower() == "m")
                        defaultEditText = kvp.Value;
                    dtGender.Rows.Add(drItem);
                }
                //添加空值(用于解决datagridview的combobox列，选择空值时无法显示空值对应名称的问题)
                drItem = dtGender.NewRow();
                drItem["value"] = "";
                drItem["text"] = defaultEditText;
                dtGender.Rows.Add(drItem);

                lueGender.DataSource = dtGender;
                lueGender.ValueMember = "value";
                lueGender.DisplayMember = "text";
            }
            catch (System.Exception ex)
            {
                SysDialogs.ShowWarningMessage(ex.Message);
            }
        }

        /// <summary>
        /// 初始化部门
        /// </summary>
        private void LoadDepartment()
        {
            // Binds the department lookup used by the member grid's DEFAULTDEPTID column.
            // Exceptions are reported with an info message, not a warning.
            try
            {
                DataSet ds;
                DepartmentsBll bll = new DepartmentsBll(MainForm._ia);
                ds = bll.GetAllList();
                // If the query returns null or no tables, dtDepartment keeps its previous value,
                // which is null on the first load. The lookup is then bound to that value.
                if (ds != null && ds.Tables.Count > 0)
                {
                    dtDepartment = ds.Tables[0];
                }
                lueDepartment.DataSource = dtDepartment;
                // DEPTID is matched against each member's DEFAULTDEPTID value, and DEPTNAME is the
                // text shown in the cell.
                lueDepartment.ValueMember = "DEPTID";
                lueDepartment.DisplayMember = "DEPTNAME";
            }
            catch (System.Exception ex)
            {
                SysDialogs.ShowInfoMessage(ex.Message);
            }
        }


        //load all empGroup
        private void LoadAllEmpGroup()
        {
            // Reloads the whole group list. It runs at Load, after the add and edit dialogs raise
            // RefreshDataEvent, and after deletion finishes. Each call rebinds grd_view and resets
            // the button states.
            try
            {
                DataSet ds;
                AccMorecardempGroupBll bll = new AccMorecardempGroupBll(MainForm._ia);
                ds = bll.GetAllList();
                // If the query fails to return a table, the previous dtGroup is kept. If there
                // never was one, an empty table with no columns takes its place below.
                if (ds != null && ds.Tables.Count > 0)
                {
                    dtGroup = ds.Tables[0];
                }
                if (null == dtGroup)
                {
                    dtGroup = new System.Data.DataTable();
                }

                // The check column is added only when absent, so reloading the same table does not
                // throw a duplicate column error. Its cells start as DBNull, which
                // Select("check=true") treats as unchecked.
                if (!dtGroup.Columns.Contains("check"))
                {
                    dtGroup.Columns.Add("check", typeof(bool));
                }

                // Field names are assigned after binding. The designer does not set them, so these
                // lines are what connect the columns to "group_name" and "check".
                grd_view.DataSource = dtGroup;
                colGroupName.FieldName = "group_name";
                column_check.FieldName = "check";
                
                // With groups present, all three group buttons are enabled and the member buttons
                // are left for LoadGroupEmp to set. With none, only Add stays usable and both
                // member buttons are disabled.
                if (dtGroup.Rows.Count > 0)
                {
                    btn_add.Enabled = true;
                    btn_edit.Enabled = true;
                    btn_delete.Enabled = true;
                }
                else
                {
                    btn_add.Enabled = true;
                    btn_edit.Enabled = false;
                    btn_delete.Enabled = false;

                    btnAddEmp.Enabled = false;
                    btnDeleteEmp.Enabled = false;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // Runs even after a caught exception, so permission restrictions are reapplied over
            // whatever the lines above enabled.
            CheckPermission();
        }

        #endregion 数据初始化

        #region 界面功能

        private void grd_mainView_DoubleClick(object sender, EventArgs e)
        {
            // btn_edit_Click shows its dialog modally, so the flag stays true until the dialog
            // closes. It is then reset so later toolbar clicks use the checked rows again.
            _isDoubleClick = true;
            btn_edit_Click(sender, e);
            _isDoubleClick = false;
        }

        /// <summary>
        /// 新增人员组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btn_add_Click(object sender, EventArgs e)
        {
            // Id 0 opens the dialog for a new group. When the dialog raises RefreshDataEvent, the
            // group list is reloaded.
            MultiCardOpenGroupEdit frm = new MultiCardOpenGroupEdit(0);
            frm.RefreshDataEvent+=new EventHandler((sndr,ea)=>
                    {
                        LoadAllEmpGroup();
                    });
            frm.ShowDialog();
        }

        /// <summary>
        /// 编辑人员组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btn_edit_Click(object sender, EventArgs e)
        {
            // A nested call, such as a double-click while the flag is still set, returns at once
            // without touching the flag.
            if (bolIsEditing)
            {
                return;
            }
            bolIsEditing = true;

            // Every early return below clears bolIsEditing first. Otherwise, the guard above would
            // block editing for the rest of the control's life.
            if (dtGroup == null || dtGroup.Rows.Count <= 0)
            {
                if (!_isDoubleClick)
                {
                    SysDialogs.ShowWarningMessage(global::Utils.ShowMsgInfos.GetInfo("SNoData", "没有要处理的记录"));
                }

                bolIsEditing = false;
                return;
            }
            DataRow[] drSelected = null;
            // On double-click, the focused row is edited whatever its check state. A null focused
            // row leaves drSelected null and falls into the "select a record" branch silently.
            if (_isDoubleClick)
            {
                DataRow dr = grd_mainView.GetFocusedDataRow();
                if (null != dr)
                {
                    drSelected = new DataRow[] { dr };
                }
            }
            else
            {
                // Toolbar editing uses only rows whose check cell is true. DBNull and false rows
                // are excluded.
                drSelected = dtGroup.Select("check=true");
            }
            if (drSelected == null || drSelected.Length <= 0)
            {
                if (!_isDoubleClick)
                {
                    SysDialogs.ShowWarningMessage(global::Utils.ShowMsgInfos.GetInfo("SSelectEditData", "请选择要编辑的记录"));
                }

                bolIsEditing = false;
                return;
            }
            // Exactly one checked row is required. For example, two checked groups give a warning
            // (unless the edit came from a double-click) and no dialog.
            if (drSelected.Length > 1)
            {
                if (!_isDoubleClick)
                {
                    SysDialogs.ShowWarningMessage(global::Utils.ShowMsgInfos.GetInfo("SOnlySelectOneData", "进行该操作只能选择一条记录"));
                }
                bolIsEditing = false;
                return;
            }

            int intGroupId = 0;
            // If the id does not parse, intGroupId stays 0, which is the same argument
            // btn_add_Click passes to the dialog.
            int.TryParse(drSelected[0]["id"].ToString(), out intGroupId);
            MultiCardOpenGroupEdit frm = new MultiCardOpenGroupEdit(intGroupId);
            frm.RefreshDataEvent+=new EventHandler((sndr,ea)=>
                    {
                        LoadAllEmpGroup();
                    });
            frm.ShowDialog();
            // This is reached only after the modal dialog returns, so the guard covers the whole
            // time the dialog is open.
            bolIsEditing = false;//关闭窗口后 才能继续编辑
        }

        /// <summary>
        /// 删除人组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btn_delete_Click(object sender, EventArgs e)
        {
            // Shared with the worker lambda, which assigns it for each selected group before the
            // membership, device and delete steps.
            int GroupId;
            // Counts selected groups that were skipped, either because the id did not parse or
            // because an opening combination still uses the group. When every selected group is
            // skipped, Nodel suppresses FrmShowUpdata.
            int NoDelCount = 0;
            bool Nodel = false;
            try
            {
                if (dtGroup == null || dtGroup.Rows.Count <= 0)
                {
                    SysDialogs.ShowWarningMessage(global::Utils.ShowMsgInfos.GetInfo("SNoData", "没有要处理的记录"));
                    return;
                }
                // The checked rows are captured here, on the UI thread, before the worker starts.
                // The worker iterates this fixed array, not the grid's current state.
                DataRow[] drSelected = dtGroup.Select("check=true");
                if (drSelected == null || drSelected.Length <= 0)
                {
                    SysDialogs.ShowWarningMessage(global::Utils.ShowMsgInfos.GetInfo("SSelectDeleteData", "请选择要删除的记录"));
                    return;
                }

                // Nothing is changed unless the user confirms with OK. Cancel returns before the
                // wait form is shown.
                if (SysDialogs.ShowQueseMessage(global::Utils.ShowMsgInfos.GetInfo("SIsDeleteData", "确定要删除选定的记录?"), MessageBoxButtons.OKCancel, MessageBoxDefaultButton.Button1) != DialogResult.OK)
                {
                    return;
                }
                // Progress is reset to 0 before the wait form is shown, so the previous run's
                // value does not appear briefly.
                m_wait.ShowProgress(0);
                m_wait.ShowEx();
                // All database updates and device commands run on a thread-pool thread. Grid and
                // wait-form updates are marshalled back through Invoke when InvokeRequired is
                // true.
                ThreadPool.QueueUserWorkItem(obj =>
                {
                    try
                    {
                        // A map of every group by id is passed to CommandServer for the device
                        // commands. Duplicate ids keep their first model.
                        AccMorecardempGroupBll groupBll = new AccMorecardempGroupBll(MainForm._ia);
                        List<AccMorecardempGroup> lstGroup = groupBll.GetModelList("");
                        Dictionary<int, AccMorecardempGroup> dicGrouId_Group = new Dictionary<int, AccMorecardempGroup>();
                        for (int i = 0; i < lstGroup.Count; i++)
                        {
                            if (!dicGrouId_Group.ContainsKey(lstGroup[i].id))
                            {
                                dicGrouId_Group.Add(lstGroup[i].id, lstGroup[i]);
                            }
                        }

                        UserInfoBll userBll = new UserInfoBll(MainForm._ia);
                        AccMorecardGroupBll mgBll = new AccMorecardGroupBll(MainForm._ia);
                        // Each selected group is processed in turn: a usage check, then clearing
                        // its members, then pushing the change to devices, then deleting the group
                        // row.
                        for (int k = 0; k < drSelected.Length; k++)
                        {
                            // A row whose id does not parse is counted as not deleted and skipped.
                            // The remaining rows are still processed.
                            if (!int.TryParse(drSelected[k]["id"].ToString(), out GroupId))
                            {
                                NoDelCount++;
                                continue;
                            }

                            // Groups referenced by any AccMorecardGroup row are not deleted. The
                            // wait form reports the group name, and the loop moves on to the next
                            // group.
                            List<AccMorecardGroup> lstmcGroup = mgBll.GetModelList("group_id = " + GroupId);
                            if (lstmcGroup != null && lstmcGroup.Count > 0)
                            {
                                //开门组合中已使用该组中人员 请先删除开门组合
                                m_wait.ShowInfos(global::Utils.ShowMsgInfos.GetInfo("EmpGroup", "人员组") + ": " + drSelected[k]["group_name"].ToString() + " " + global::Utils.ShowMsgInfos.GetInfo("Used", "已使用") + ", " + global::Utils.ShowMsgInfos.GetInfo("DeleteMCSetFirst", "请先删除开门组合。"));
                                m_wait.ShowProgress(100);
                                NoDelCount++;
                                continue;
                            }

                            // Loads every user currently assigned to this group. Their group id is
                            // cleared both in memory and in the database.
                            List<UserInfo> lstUser = userBll.GetModelList("morecard_group_id=" + GroupId, false);
                            System.Text.StringBuilder filter = new System.Text.StringBuilder();
                            List<UserInfo> lstUserGroupChanged = new List<UserInfo>();
                            Dictionary<int, UserInfo> dicUserId_UserSelected = new Dictionary<int, UserInfo>();
                            // Each distinct user gets MorecardGroupId 0 in memory, so the later
                            // device commands send the cleared value. Its id is also appended to a
                            // comma list. Every 500 users, that list is flushed in one UPDATE. For
                            // example, 1,200 users cause updates at 500 and 1,000, and the
                            // remaining 200 are flushed after the loop.
                            for (int i = 0; i < lstUser.Count; i++)
                            {
                                UserInfo user = lstUser[i];
                                if (!dicUserId_UserSelected.ContainsKey(user.UserId))
                                {
                                    dicUserId_UserSelected.Add(user.UserId, user);
                                    user.MorecardGroupId = 0;
                                    if (!lstUserGroupChanged.Contains(user))
                                    {
                                        lstUserGroupChanged.Add(user);
                                        filter.AppendFormat("{0},", user.UserId);
                                        if (lstUserGroupChanged.Count % 500 == 0)
                                        {
                                            // Drops the trailing comma so the list reads, for
                                            // example, "3,7,9" inside "UserId in (...)".
                                            filter.Remove(filter.Length - 1, 1);
                                            userBll.UpdateFields("morecard_group_id=" + 0, "UserId in (" + filter.ToString() + ")");
                                            filter = new System.Text.StringBuilder();
                                            m_wait.ShowProgress(40 * i / drSelected.Length);
                                        }
                                    }
                                }
                            }
                            // Flushes the final partial batch. If the user count is an exact
                            // multiple of 500, the buffer is already empty and nothing is sent
                            // here.
                            if (filter.Length > 0)
                            {
                                filter.Remove(filter.Length - 1, 1);
                                userBll.UpdateFields("morecard_group_id=" + 0, "UserId in (" + filter.ToString() + ")");
                                filter = new System.Text.StringBuilder();
                            }

                            if (InvokeRequired)
                            {
                                Invoke(new MethodInvoker(() =>
                                {
                                    m_wait.ShowProgress(40);
                                    m_wait.ShowInfos(global::Utils.ShowMsgInfos.GetInfo("SaveLevelInfoWaiting", "开始生成命令，时间可能比较长，请稍等..."));
                                }));
                            }
                            else
                            {
                                m_wait.ShowProgress(40);
                                m_wait.ShowInfos(global::Utils.ShowMsgInfos.GetInfo("SaveLevelInfoWaiting", "开始生成命令，时间可能比较长，请稍等..."));
                            }

                            MachinesBll machineBll = new MachinesBll(MainForm._ia);
                            // The devices considered are those referenced by
                            // acc_levelset_door_group. The GROUP BY makes each device id appear
                            // once.
                            List<Machines> lstMachine = machineBll.GetModelList("ID in (select accdoor_device_id from acc_levelset_door_group group by accdoor_device_id)");
                            AccLevelsetEmpBll lvempBll = new AccLevelsetEmpBll(MainForm._ia);
                            for (int i = 0; i < lstMachine.Count; i++)
                            {
                                // Fetches the employees of every access level that includes this
                                // device. Only these employees are relevant to the device.
                                List<AccLevelsetEmp> lstLvEmp = lvempBll.GetModelList("acclevelset_id in (select acclevelset_id from acc_levelset_door_group where accdoor_device_id = " + lstMachine[i].ID + ")");
                                if (lstLvEmp != null && lstLvEmp.Count > 0)
                                {
                                    lstUser = new List<UserInfo>();
                                    for (int s = 0; s < lstLvEmp.Count; s++)
                                    {
                                        // Intersects that list with the users cleared above. A
                                        // device is sent only the affected users who have access
                                        // through it, with each user added once.
                                        if (dicUserId_UserSelected.ContainsKey(lstLvEmp[s].employee_id))
                                        {
                                            UserInfo user = dicUserId_UserSelected[lstLvEmp[s].employee_id];
                                            if (!lstUser.Contains(user))
                                            {
                                                lstUser.Add(user);
                                            }
                                        }
                                    }
                                    if (lstUser.Count > 0)
                                    {
                                        // Devices of the SDK type tested here get a
                                        // group-assignment command through SetUserGroup, which
                                        // takes a one-device list. All other devices receive the
                                        // user records again through AddUser. Both calls get the
                                        // full group map.
                                        if (lstMachine[i].DevSDKType == SDKType.ZKEmotion)
                                        {
                                            List<Machines> lstMachineCur = new List<Machines>();
                                            lstMachineCur.Add(lstMachine[i]);
                                            CommandServer.SetUserGroup(lstUser, lstMachineCur, dicGrouId_Group);
                                        }
                                        else
                                        {
                                            CommandServer.AddUser(lstMachine[i], lstUser, dicGrouId_Group);
                                        }
                                    }
                                }

                                if (InvokeRequired)
                                {
                                    Invoke(new MethodInvoker(()=>
                                    {
                                        // Maps device progress into 40–90 with integer division.
                                        // For example, with 4 devices, i = 0, 1, 2, 3 gives 40,
                                        // 52, 65 and 77.
                                        m_wait.ShowProgress(40 + 50 * i / lstMachine.Count);
                                    }));
                                }
                                else
                                {
                                    m_wait.ShowProgress(40 + 50 * i / lstMachine.Count);
                                }
                            }

                            // The group row is removed only after its members have been cleared
                            // and the devices updated. The success line then reports this group's
                            // name.
                            groupBll.Delete(GroupId);
                            m_wait.ShowInfos(global::Utils.ShowMsgInfos.GetInfo("EmpGroup", "人员组") + ": " + drSelected[k]["group_name"].ToString() + " " + global::Utils.ShowMsgInfos.GetInfo("SOperationSuccess", "操作成功"));
                        }
                        // Nodel is true only when no selected group was deleted. For example, with
                        // 3 selected groups of which 1 is in use, NoDelCount is 1 and the update
                        // window still opens.
                        if (drSelected.Length == NoDelCount) Nodel = true;
                        if (InvokeRequired)
                        {
                            Invoke(new MethodInvoker(() =>
                            {
                                // The grid is unbound before LoadAllEmpGroup rebinds it to the
                                // reloaded table.
                                grd_view.DataSource = null;
                                LoadAllEmpGroup();
                                m_wait.ShowProgress(100);
                                m_wait.ShowInfos(global::Utils.ShowMsgInfos.GetInfo("SOperationSuccess", "操作成功"));
                                if (!Nodel) FrmShowUpdata.Instance.ShowEx();
                            }));
                        }
                        else
                        {
                            grd_view.DataSource = null;
                            LoadAllEmpGroup();
                            m_wait.ShowProgress(100);
                            m_wait.ShowInfos(global::Utils.ShowMsgInfos.GetInfo("SOperationSuccess", "操作成功"));
                            if (!Nodel) FrmShowUpdata.Instance.ShowEx();
                        }

                        // When no groups remain, the focus handler is called directly with null
                        // arguments, which it ignores. It then finds no focused row, empties dtEmp
                        // and disables the member buttons.
                        if (dtGroup == null || dtGroup.Rows.Count <= 0)
                        {
                            if (InvokeRequired)
                            {
                                Invoke(new MethodInvoker(() =>
                                {
                                    grd_mainView_FocusedRowChanged(null, null);
                                }));
                            }
                            else
                            {
                                grd_mainView_FocusedRowChanged(null, null);
                            }

                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Failures inside the worker are reported here. Groups already deleted
                        // before the failure stay deleted, and the grid is not reloaded on this
                        // path.
                        SysDialogs.ShowWarningMessage(ex.Message);
                    }
                    finally
                    {
                        // The wait form is hidden in every outcome, including early skips and
                        // exceptions, and always on the UI thread.
                        if (InvokeRequired)
                        {
                            Invoke(new MethodInvoker(()=>
                                {
                                    m_wait.HideEx(false);
                                }));
                        }
                        else
                        {
                            m_wait.HideEx(false);
                        }
                    }
                });
            }
            catch (System.Exception ex)
            {
                // Covers only the synchronous part before the worker is queued. Exceptions thrown
                // on the worker are handled by its own catch.
                SysDialogs.ShowWarningMessage(ex.Message);
            }           
        }

        private void grd_mainView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            int intGroupId;

            // The event arguments are not used. The focused row is read from the view, so callers
            // may pass nulls.
            DataRow dr = grd_mainView.GetFocusedDataRow();
            if (null == dr)
            {
                // Only the rows are cleared, so the member grid keeps its binding and columns but
                // shows nothing.
                if (null != dtEmp)
                {
                    dtEmp.Rows.Clear();
                }
                btnAddEmp.Enabled = false;
                btnDeleteEmp.Enabled = false;
            }
            else
            {
                 // If the id does not parse, intGroupId becomes 0, and LoadGroupEmp then queries
                 // users whose morecard_group_id is 0.
                 int.TryParse(dr["id"].ToString(), out intGroupId);
                 LoadGroupEmp(intGroupId);
            }
        }


        private void LoadGroupEmp(int groupid)
        {
            // Loads the members of one group into dtEmp and binds them to the right-hand grid. It
            // is called when focus changes and after members are added or removed.
            try
            {
                DataSet ds;

                // Members are the users whose morecard_group_id equals the given id.
                ds=userBll.GetList("morecard_group_id="+groupid, false);
                // If no table comes back, dtEmp keeps the previously loaded table. An empty one is
                // created only when there was none before.
                if (ds != null && ds.Tables.Count > 0)
                {
                    dtEmp = ds.Tables[0];
                }
                if (null == dtEmp)
                {
                    dtEmp = new System.Data.DataTable();
                }
                // The column changes are made once per table and keyed on the absence of "check".
                // A table that already has "check" is bound as it stands.
                if (!dtEmp.Columns.Contains("check"))
                {
                    dtEmp.Columns.Add("check", typeof(bool));
                    if (dtEmp.Columns.Contains("name"))
                    {
                        // Renamed so the column matches the "Name" field that colName is bound to
                        // below.
                        dtEmp.Columns["name"].ColumnName = "Name";
                    }
                    if (dtEmp.Columns.Contains("BadgeNumber"))
                    {
                        // Pin is an expression column that converts the badge number to an
                        // integer. For example, "0012" becomes 12, which makes the Pin column sort
                        // numerically. Without a BadgeNumber column, Pin is an empty plain integer
                        // column.
                        dtEmp.Columns.Add("Pin", typeof(int), "Convert(Badgenumber, 'System.Int32')");
                    }
                    else
                    {
                        dtEmp.Columns.Add("Pin", typeof(int));
                    }
                }

                // Field names are assigned after binding. "lastname", "CardNo", "Gender" and
                // "DEFAULTDEPTID" must come from the user query, because only check, Name and Pin
                // are created here.
                gridControl1.DataSource = dtEmp;
                colCheck_Emp.FieldName = "check";
                colPin.FieldName = "Pin";
                colName.FieldName = "Name";
                colLastName.FieldName = "lastname";
                colCardNo.FieldName = "CardNo";
                colGender.FieldName = "Gender";
                colDepartment.FieldName = "DEFAULTDEPTID";

                // Adding members is allowed whenever a group is loaded. Removing them requires at
                // least one member row.
                if (dtEmp.Rows.Count > 0)
                {
                    btnAddEmp.Enabled = true;
                    btnDeleteEmp.Enabled = true;
                }
                else
                {
                    btnAddEmp.Enabled = true;
                    btnDeleteEmp.Enabled = false;
                }
            }
            catch (System.Exception ex)
            {
                SysDialogs.ShowInfoMessage(ex.Message);
            }

            // Reapplies the permission restriction over the button states set above, even after an
            // exception.
            CheckPermission();
        }

        private void btnAddEmp_Click(object sender, EventArgs e)
        {
            int intGroupId;
            // With no focused group row, nothing happens.
            DataRow dr = grd_mainView.GetFocusedDataRow();
            if (null == dr)
            {
                return;
            }
            int.TryParse(dr["id"].ToString(), out intGroupId);
            // Stored in a field because the picker reports its result through an event handled by
            // frmSelectUser_SelectUserEvent, not as a return value.
            selectid = intGroupId;
            // The picker lists only users with no group, or whose group id no longer exists in
            // acc_morecardempgroup. A user therefore cannot be taken from another existing group
            // here.
            SelectedMultiPersonnelForm frmSelectUser = new SelectedMultiPersonnelForm("morecard_group_id is null or morecard_group_id not in (select id from acc_morecardempgroup) ");
            // The handler is attached only while this modal dialog is open and is removed after it
            // closes, so it never stays attached to this form instance.
            frmSelectUser.SelectUserEvent += frmSelectUser_SelectUserEvent;
            frmSelectUser.Text = btnAddEmp.Text;
            frmSelectUser.ShowDialog(this);
            frmSelectUser.SelectUserEvent -= frmSelectUser_SelectUserEvent;
        }

        void frmSelectUser_SelectUserEvent(List<OBMEVAN.Data.Model.UserInfo> lstUserSelected)
        {
            try
            {
                // Does nothing unless btnAddEmp_Click stored a positive group id and the selection
                // is non-empty.
                if (selectid > 0)
                {
                    if (lstUserSelected != null && lstUserSelected.Count > 0)
                    {
                        m_wait.ShowEx();
                        ThreadPool.QueueUserWorkItem(obj =>
                        {
                            try
                            {
                                // The worker follows the same three phases as group deletion:
                                // update user rows in batches, push the affected users to each
                                // relevant device, then reload on the UI thread.
                                AccMorecardempGroupBll groupBll = new AccMorecardempGroupBll(MainForm._ia);
                                List<AccMorecardempGroup> lstGroup = groupBll.GetModelList("");
                                Dictionary<int, AccMorecardempGroup> dicGrouId_Group = new Dictionary<int, AccMorecardempGroup>();
                                for (int i = 0; i < lstGroup.Count; i++)
                                {
                                    if (!dicGrouId_Group.ContainsKey(lstGroup[i].id))
                                    {
                                        dicGrouId_Group.Add(lstGroup[i].id, lstGroup[i]);
                                    }
                                }

                                UserInfoBll userBll = new UserInfoBll(MainForm._ia);
                                // Loads all users, keyed by UserId. Each selected user is replaced
                                // by the record loaded here, and a selected id with no such record
                                // is skipped.
                                List<UserInfo> lstUser = userBll.GetModelList("", false);
                                Dictionary<int, UserInfo> dicUserId_User = new Dictionary<int, UserInfo>();
                                for (int i = 0; i < lstUser.Count; i++)
                                {
                                    if (!dicUserId_User.ContainsKey(lstUser[i].UserId))
                                    {
                                        dicUserId_User.Add(lstUser[i].UserId, lstUser[i]);
                                    }
                                }
                                lstUser = null;

                                System.Text.StringBuilder filter = new System.Text.StringBuilder();
                                List<UserInfo> lstUserGroupChanged = new List<UserInfo>();
                                Dictionary<int, UserInfo> dicUserId_UserSelected = new Dictionary<int, UserInfo>();
                                for (int i = 0; i < lstUserSelected.Count; i++)
                                {
                                    // Duplicate selections are processed once. A user gets
                                    // MorecardGroupId = selectid in memory, so the later device
                                    // commands carry the new group, and is queued for the batched
                                    // UPDATE.
                                    if (!dicUserId_UserSelected.ContainsKey(lstUserSelected[i].UserId) && dicUserId_User.ContainsKey(lstUserSelected[i].UserId))
                                    {
                                        UserInfo user = dicUserId_User[lstUserSelected[i].UserId];
                                        dicUserId_UserSelected.Add(user.UserId, user);
                                        user.MorecardGroupId = selectid;
                                        if (!lstUserGroupChanged.Contains(user))
                                        {
                                            lstUserGroupChanged.Add(user);
                                            filter.AppendFormat("{0},", user.UserId);
                                            // As in the other flows, the batch size is 500. For
                                            // example, 750 users give one update at 500 and a
                                            // final one for 250 after the loop.
                                            if (lstUserGroupChanged.Count % 500 == 0)
                                            {
                                                filter.Remove(filter.Length - 1, 1);
                                                userBll.UpdateFields("morecard_group_id=" + selectid, "UserId in (" + filter.ToString() + ")");
                                                filter = new System.Text.StringBuilder();
                                                m_wait.ShowProgress(40 * i / lstUserSelected.Count);
                                            }
                                        }
                                    }
                                }
                                if (filter.Length > 0)
                                {
                                    filter.Remove(filter.Length - 1, 1);
                                    userBll.UpdateFields("morecard_group_id=" + selectid, "UserId in (" + filter.ToString() + ")");
                                    filter = new System.Text.StringBuilder();
                                }
                                // The full-user map is no longer needed once the database rows are
                                // updated. Only dicUserId_UserSelected is used for the device
                                // step.
                                dicUserId_User = null;

                                if (InvokeRequired)
                                {
                                    Invoke(new MethodInvoker(()=>
                                        {
                                            m_wait.ShowProgress(40);
                                            m_wait.ShowInfos(global::Utils.ShowMsgInfos.GetInfo("SaveLevelInfoWaiting", "开始生成命令，时间可能比较长，请稍等..."));
                                        }));
                                }
                                else
                                {
                                    m_wait.ShowProgress(40);
                                    m_wait.ShowInfos(global::Utils.ShowMsgInfos.GetInfo("SaveLevelInfoWaiting", "开始生成命令，时间可能比较长，请稍等..."));
                                }

                                MachinesBll machineBll = new MachinesBll(MainForm._ia);
                                // Same device selection as in group deletion: each device
                                // referenced by an access-level door group, listed once.
                                List<Machines> lstMachine = machineBll.GetModelList("ID in (select accdoor_device_id from acc_levelset_door_group group by accdoor_device_id)");
                                AccLevelsetEmpBll lvempBll = new AccLevelsetEmpBll(MainForm._ia);
                                for (int i = 0; i < lstMachine.Count; i++)
                                {
                                    List<AccLevelsetEmp> lstLvEmp = lvempBll.GetModelList("acclevelset_id in (select acclevelset_id from acc_levelset_door_group where accdoor_device_id = " + lstMachine[i].ID + ")");
                                    if (lstLvEmp != null && lstLvEmp.Count > 0)
                                    {
                                        lstUser = new List<UserInfo>();
                                        for (int j = 0; j < lstLvEmp.Count; j++)
                                        {
                                            // Only newly added members who have access through
                                            // this device are sent to it.
                                            if (dicUserId_UserSelected.ContainsKey(lstLvEmp[j].employee_id))
                                            {
                                                UserInfo user = dicUserId_UserSelected[lstLvEmp[j].employee_id];
                                                if (!lstUser.Contains(user))
                                                {
                                                    lstUser.Add(user);
                                                }
                                            }
                                        }
                                        if (lstUser.Count > 0)
                                        {
                                            // The same SDK-type branch as in group deletion
                                            // decides between the group-assignment command and
                                            // re-sending the user records.
                                            if (lstMachine[i].DevSDKType == SDKType.ZKEmotion)
                                            {
                                                List<Machines> lstMachineCur = new List<Machines>();
                                                lstMachineCur.Add(lstMachine[i]);
                                                CommandServer.SetUserGroup(lstUser, lstMachineCur, dicGrouId_Group);
                                            }
                                            else
                                            {
                                                CommandServer.AddUser(lstMachine[i], lstUser, dicGrouId_Group);
                                            }
                                        }
                                    }

                                    if (InvokeRequired)
                                    {
                                        Invoke(new MethodInvoker(()=>
                                            {
                                                m_wait.ShowProgress(40 + 50 * i / lstMachine.Count);
                                            }));
                                    }
                                    else
                                    {
                                        m_wait.ShowProgress(40 + 50 * i / lstMachine.Count);
                                    }
                                }

                                if (InvokeRequired)
                                {
                                    Invoke(new MethodInvoker(()=>
                                        {
                                            gridControl1.DataSource = null;
                                            // Reloads the members of the group captured in
                                            // selectid. This can differ from the group focused now
                                            // if focus moved while the worker ran.
                                            LoadGroupEmp(selectid);
                                            m_wait.ShowProgress(100);
                                            m_wait.ShowInfos(global::Utils.ShowMsgInfos.GetInfo("SOperationSuccess", "操作成功"));
                                            // The update window is shown after every completed
                                            // add, once the grid is reloaded and progress reaches
                                            // 100.
                                            FrmShowUpdata.Instance.ShowEx();
                                        }));
                                }
                                else
                                {
                                    gridControl1.DataSource = null;
                                    LoadGroupEmp(selectid);
                                    m_wait.ShowProgress(100);
                                    m_wait.ShowInfos(global::Utils.ShowMsgInfos.GetInfo("SOperationSuccess", "操作成功"));
                                    FrmShowUpdata.Instance.ShowEx();
                                }
                            }
                            catch (System.Exception ex)
                            {
                                SysDialogs.ShowWarningMessage(ex.Message);
                            }
                            finally
                            {
                                if (InvokeRequired)
                                {
                                    Invoke(new MethodInvoker(()=>
                                        {
                                            // Hides the wait form on the UI thread in every
                                            // outcome, including exceptions reported by the catch
                                            // above.
                                            m_wait.HideEx(false);
                                        }));
                                }
                                else
                                {
                                    m_wait.HideEx(false);
                                }
                            }

                        });
                    }
                }
            }
            catch (System.Exception ex)
            {
                SysDialogs.ShowWarningMessage(ex.Message);
            }
        }


        private void btnDeleteEmp_Click(object sender, EventArgs e)
        {
            int UserId;
            int GroupId;
            int machineAfterOpenCount = 0;
            try
            {
                // Members are removed from the focused group. Its id is read now, on the UI
                // thread, and used for the final reload.
                DataRow dr = grd_mainView.GetFocusedDataRow();
                if (null == dr)
                {
                    return;
                }
                int.TryParse(dr["id"].ToString(), out GroupId);

                if (dtEmp == null || dtEmp.Rows.Count <= 0)
                {
                    SysDialogs.ShowWarningMessage(global::Utils.ShowMsgInfos.GetInfo("SNoData", "没有要处理的记录"));
                    return;
                }
                // Only checked member rows are removed. DBNull check cells count as unchecked.
                DataRow[] drSelected = dtEmp.Select("check=true");
                if (drSelected == null || drSelected.Length <= 0)
                {
                    SysDialogs.ShowWarningMessage(global::Utils.ShowMsgInfos.GetInfo("SSelectDeleteData", "请选择要删除的记录"));
                    return;
                }

                // Opening combinations using this group set how many members must remain. The
                // largest opener_number among them is the minimum that must be left.
                AccMorecardGroupBll mgBll = new AccMorecardGroupBll(MainForm._ia);
                List<AccMorecardGroup> lstmcGroup = mgBll.GetModelList(" group_id=" + GroupId);
                if (lstmcGroup != null && lstmcGroup.Count > 0)
                {
                    foreach (AccMorecardGroup mcGroup in lstmcGroup)
                    {
                        if (mcGroup.opener_number > machineAfterOpenCount) machineAfterOpenCount = mcGroup.opener_number;
                    }
                    // Example: a group of 5 members used by a combination with opener_number 3.
                    // Removing 3 members leaves 2, which is below 3, so the removal is refused.
                    // Removing 2 members leaves 3, which is allowed.
                    if (machineAfterOpenCount > (dtEmp.Rows.Count - drSelected.Length))
                    {
                        SysDialogs.ShowWarningMessage(global::Utils.ShowMsgInfos.GetInfo("SSelectDeleteMaxData", "该记录正在使用中，选择要删除的记录不得超过使用的最大数量！"));
                        return;
                    }
                }

                // Nothing is changed unless the user confirms with OK.
                if (SysDialogs.ShowQueseMessage(global::Utils.ShowMsgInfos.GetInfo("SIsDeleteData", "确定要删除选定的记录?"), MessageBoxButtons.OKCancel, MessageBoxDefaultButton.Button1) != DialogResult.OK)
                {
                    return;
                }
                m_wait.ShowEx();
                // The same worker pattern as adding members, except the users' group id is set to
                // 0 instead of selectid.
                ThreadPool.QueueUserWorkItem(obj =>
                {
                    try
                    {
                        AccMorecardempGroupBll groupBll = new AccMorecardempGroupBll(MainForm._ia);
                        List<AccMorecardempGroup> lstGroup = groupBll.GetModelList("");
                        Dictionary<int, AccMorecardempGroup> dicGrouId_Group = new Dictionary<int, AccMorecardempGroup>();
                        for (int i = 0; i < lstGroup.Count; i++)
                        {
                            if (!dicGrouId_Group.ContainsKey(lstGroup[i].id))
                            {
                                dicGrouId_Group.Add(lstGroup[i].id, lstGroup[i]);
                            }
                        }

                        UserInfoBll userBll = new UserInfoBll(MainForm._ia);
                        List<UserInfo> lstUser = userBll.GetModelList("", false);
                        Dictionary<int, UserInfo> dicUserId_User = new Dictionary<int, UserInfo>();
                        for (int i = 0; i < lstUser.Count; i++)
                        {
                            if (!dicUserId_User.ContainsKey(lstUser[i].UserId))
                            {
                                dicUserId_User.Add(lstUser[i].UserId, lstUser[i]);
                            }
                        }
                        lstUser = null;

                        System.Text.StringBuilder filter = new System.Text.StringBuilder();
                        List<UserInfo> lstUserGroupChanged = new List<UserInfo>();
                        Dictionary<int, UserInfo> dicUserId_UserSelected = new Dictionary<int, UserInfo>();
                        for (int k = 0; k < drSelected.Length; k++)
                        {
                            // Member rows are matched by their UserId column. A row whose id does
                            // not parse is skipped without a message.
                            if (!int.TryParse(drSelected[k]["UserId"].ToString(), out UserId))
                            {
                                continue;
                            }

                            // A user is processed once and only if present in the full user list.
                            // Clearing MorecardGroupId in memory makes the device commands send
                            // the removal.
                            if (!dicUserId_UserSelected.ContainsKey(UserId) && dicUserId_User.ContainsKey(UserId))
                            {
                                UserInfo user = dicUserId_User[UserId];
                                dicUserId_UserSelected.Add(user.UserId, user);
                                user.MorecardGroupId = 0;
                                if (!lstUserGroupChanged.Contains(user))
                                {
                                    lstUserGroupChanged.Add(user);
                                    filter.AppendFormat("{0},", user.UserId);
                                    // Same 500-id batching, with a final flush of the remainder
                                    // after the loop.
                                    if (lstUserGroupChanged.Count % 500 == 0)
                                    {
                                        filter.Remove(filter.Length - 1, 1);
                                        userBll.UpdateFields("morecard_group_id=" + 0, "UserId in (" + filter.ToString() + ")");
                                        filter = new System.Text.StringBuilder();
                                        m_wait.ShowProgress(40 * k / drSelected.Length);
                                    }
                                }
                            }
                        }
                        if (filter.Length > 0)
                        {
                            filter.Remove(filter.Length - 1, 1);
                            userBll.UpdateFields("morecard_group_id=" + 0, "UserId in (" + filter.ToString() + ")");
                            filter = new System.Text.StringBuilder();
                        }
                        dicUserId_User = null;

                        if (InvokeRequired)
                        {
                            Invoke(new MethodInvoker(() =>
                                {
                                    m_wait.ShowProgress(40);
                                    m_wait.ShowInfos(global::Utils.ShowMsgInfos.GetInfo("SaveLevelInfoWaiting", "开始生成命令，时间可能比较长，请稍等..."));
                                }));
                        }
                        else
                        {
                            m_wait.ShowProgress(40);
                            m_wait.ShowInfos(global::Utils.ShowMsgInfos.GetInfo("SaveLevelInfoWaiting", "开始生成命令，时间可能比较长，请稍等..."));
                        }

                        MachinesBll machineBll = new MachinesBll(MainForm._ia);
                        // Same device selection as the other two flows: each device referenced by
                        // an access-level door group, listed once.
                        List<Machines> lstMachine = machineBll.GetModelList("ID in (select accdoor_device_id from acc_levelset_door_group group by accdoor_device_id)");
                        AccLevelsetEmpBll lvempBll = new AccLevelsetEmpBll(MainForm._ia);
                        for (int i = 0; i < lstMachine.Count; i++)
                        {
                            List<AccLevelsetEmp> lstLvEmp = lvempBll.GetModelList("acclevelset_id in (select acclevelset_id from acc_levelset_door_group where accdoor_device_id = " + lstMachine[i].ID + ")");
                            if (lstLvEmp != null && lstLvEmp.Count > 0)
                            {
                                lstUser = new List<UserInfo>();
                                for (int j = 0; j < lstLvEmp.Count; j++)
                                {
                                    // Only removed members who have access through this device are
                                    // sent to it.
                                    if (dicUserId_UserSelected.ContainsKey(lstLvEmp[j].employee_id))
                                    {
                                        UserInfo user = dicUserId_UserSelected[lstLvEmp[j].employee_id];
                                        if (!lstUser.Contains(user))
                                        {
                                            lstUser.Add(user);
                                        }
                                    }
                                }
                                if (lstUser.Count > 0)
                                {
                                    if (lstMachine[i].DevSDKType == SDKType.ZKEmotion)
                                    {
                                        List<Machines> lstMachineCur = new List<Machines>();
                                        lstMachineCur.Add(lstMachine[i]);
                                        CommandServer.SetUserGroup(lstUser, lstMachineCur, dicGrouId_Group);
                                    }
                                    else
                                    {
                                        CommandServer.AddUser(lstMachine[i], lstUser, dicGrouId_Group);
                                    }
                                }
                            }

                            if (InvokeRequired)
                            {
                                Invoke(new MethodInvoker(() =>
                                    {
                                        m_wait.ShowProgress(40 + 50 * i / lstMachine.Count);
                                    }));
                            }
                            else
                            {
                                m_wait.ShowProgress(40 + 50 * i / lstMachine.Count);
                            }
                        }

                        if (InvokeRequired)
                        {
                            Invoke(new MethodInvoker(()=>
                                {
                                    gridControl1.DataSource = null;
                                    // Reloads the members of the group that was focused when the
                                    // removal started, using GroupId captured before the worker
                                    // was queued.
                                    LoadGroupEmp(GroupId);
                                    m_wait.ShowProgress(100);
                                    m_wait.ShowInfos(global::Utils.ShowMsgInfos.GetInfo("SOperationSuccess", "操作成功"));
                                    FrmShowUpdata.Instance.ShowEx();
                                }));
                        }
                        else
                        {
                            gridControl1.DataSource = null;
                            LoadGroupEmp(GroupId);
                            m_wait.ShowProgress(100);
                            m_wait.ShowInfos(global::Utils.ShowMsgInfos.GetInfo("SOperationSuccess", "操作成功"));
                            FrmShowUpdata.Instance.ShowEx();
                        }
                    }
                    catch (System.Exception ex)
                    {
                        SysDialogs.ShowWarningMessage(ex.Message);
                    }
                    finally
                    {
                        // The wait form is hidden on the UI thread in every outcome.
                        if (InvokeRequired)
                        {
                            Invoke(new MethodInvoker(()=>
                                {
                                    m_wait.HideEx(false);
                                }));
                        }
                        else
                        {
                            m_wait.HideEx(false);
                        }
                    }
                });
            }
            catch (System.Exception ex)
            {
                SysDialogs.ShowWarningMessage(ex.Message);
            }
        }

        #endregion 界面功能

        #region 组件设计器生成的代码

        protected override void Dispose(bool disposing)
        {
            // Disposes designer-owned components only on explicit disposal, then lets the base
            // class dispose the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar, the two grids and the lookup editors. Grid column field names are
        /// not set here: LoadAllEmpGroup and LoadGroupEmp assign them at runtime. Only grd_mainView
        /// is wired for FocusedRowChanged and DoubleClick, while gridView1 shares just the drawing
        /// and click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmpGroupList));
            this.MenuPanelEx = new System.Windows.Forms.ToolStrip();
            this.btn_add = new System.Windows.Forms.ToolStripButton();
            this.btn_edit = new System.Windows.Forms.ToolStripButton();
            this.btn_delete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAddEmp = new System.Windows.Forms.ToolStripButton();
            this.btnDeleteEmp = new System.Windows.Forms.ToolStripButton();
            this.grd_view = new DevExpress.XtraGrid.GridControl();
            this.grd_mainView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.column_check = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGroupName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colCheck_Emp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPin = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLastName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGender = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lueGender = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.colCardNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDepartment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lueDepartment = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.MenuPanelEx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grd_view)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grd_mainView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lueGender)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lueDepartment)).BeginInit();
            this.SuspendLayout();
            // 
            // MenuPanelEx
            // 
            this.MenuPanelEx.AutoSize = false;
            this.MenuPanelEx.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_add,
            this.btn_edit,
            this.btn_delete,
            this.toolStripSeparator1,
            this.btnAddEmp,
            this.btnDeleteEmp});
            this.MenuPanelEx.Location = new System.Drawing.Point(0, 0);
            this.MenuPanelEx.Name = "MenuPanelEx";
            this.MenuPanelEx.Size = new System.Drawing.Size(866, 38);
            this.MenuPanelEx.TabIndex = 18;
            this.MenuPanelEx.Text = "toolStrip1";
            // 
            // btn_add
            // 
            this.btn_add.Image = ((System.Drawing.Image)(resources.GetObject("btn_add.Image")));
            this.btn_add.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btn_add.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_add.Name = "btn_add";
            this.btn_add.Size = new System.Drawing.Size(68, 35);
            this.btn_add.Text = "新增";
            this.btn_add.Click += new System.EventHandler(this.btn_add_Click);
            // 
            // btn_edit
            // 
            this.btn_edit.Image = ((System.Drawing.Image)(resources.GetObject("btn_edit.Image")));
            this.btn_edit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btn_edit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_edit.Name = "btn_edit";
            this.btn_edit.Size = new System.Drawing.Size(68, 35);
            this.btn_edit.Text = "编辑";
            this.btn_edit.Click += new System.EventHandler(this.btn_edit_Click);
            // 
            // btn_delete
            // 
            this.btn_delete.Image = ((System.Drawing.Image)(resources.GetObject("btn_delete.Image")));
            this.btn_delete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btn_delete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_delete.Name = "btn_delete";
            this.btn_delete.Size = new System.Drawing.Size(68, 35);
            this.btn_delete.Text = "删除";
            this.btn_delete.Click += new System.EventHandler(this.btn_delete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 38);
            // 
            // btnAddEmp
            // 
            this.btnAddEmp.Image = ((System.Drawing.Image)(resources.GetObject("btnAddEmp.Image")));
            this.btnAddEmp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnAddEmp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddEmp.Name = "btnAddEmp";
            this.btnAddEmp.Size = new System.Drawing.Size(92, 35);
            this.btnAddEmp.Text = "添加人员";
            this.btnAddEmp.Click += new System.EventHandler(this.btnAddEmp_Click);
            // 
            // btnDeleteEmp
            // 
            this.btnDeleteEmp.Image = ((System.Drawing.Image)(resources.GetObject("btnDeleteEmp.Image")));
            this.btnDeleteEmp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnDeleteEmp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteEmp.Name = "btnDeleteEmp";
            this.btnDeleteEmp.Size = new System.Drawing.Size(92, 35);
            this.btnDeleteEmp.Text = "删除人员";
            this.btnDeleteEmp.Click += new System.EventHandler(this.btnDeleteEmp_Click);
            // 
            // grd_view
            // 
            this.grd_view.Cursor = System.Windows.Forms.Cursors.Default;
            this.grd_view.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grd_view.Location = new System.Drawing.Point(0, 0);
            this.grd_view.MainView = this.grd_mainView;
            this.grd_view.Name = "grd_view";
            this.grd_view.Size = new System.Drawing.Size(215, 408);
            this.grd_view.TabIndex = 20;
            this.grd_view.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grd_mainView});
            // 
            // grd_mainView
            // 
            this.grd_mainView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.column_check,
            this.colGroupName});
            this.grd_mainView.GridControl = this.grd_view;
            this.grd_mainView.IndicatorWidth = 35;
            this.grd_mainView.Name = "grd_mainView";
            this.grd_mainView.OptionsView.ShowGroupPanel = false;
            this.grd_mainView.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.grd_mainView_CustomDrawColumnHeader);
            this.grd_mainView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.grd_mainView_CustomDrawCell);
            this.grd_mainView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grd_mainView_FocusedRowChanged);
            this.grd_mainView.Click += new System.EventHandler(this.grd_mainView_Click);
            this.grd_mainView.DoubleClick += new System.EventHandler(this.grd_mainView_DoubleClick);
            // 
            // column_check
            // 
            this.column_check.Name = "column_check";
            this.column_check.Visible = true;
            this.column_check.VisibleIndex = 1;
            this.column_check.Width = 40;
            // 
            // colGroupName
            // 
            this.colGroupName.Caption = "组名称";
            this.colGroupName.Name = "colGroupName";
            this.colGroupName.Visible = true;
            this.colGroupName.VisibleIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 38);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.grd_view);
            this.splitContainer1.Panel2.Controls.Add(this.gridControl1);
            this.splitContainer1.Size = new System.Drawing.Size(866, 408);
            this.splitContainer1.SplitterDistance = 215;
            this.splitContainer1.TabIndex = 21;
            // 
            // gridControl1
            // 
            this.gridControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.lueGender,
            this.lueDepartment});
            this.gridControl1.Size = new System.Drawing.Size(647, 408);
            this.gridControl1.TabIndex = 21;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colCheck_Emp,
            this.colPin,
            this.colName,
            this.colLastName,
            this.colGender,
            this.colCardNo,
            this.colDepartment});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.IndicatorWidth = 35;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.grd_mainView_CustomDrawColumnHeader);
            this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.grd_mainView_CustomDrawCell);
            this.gridView1.Click += new System.EventHandler(this.grd_mainView_Click);
            // 
            // colCheck_Emp
            // 
            this.colCheck_Emp.Name = "colCheck_Emp";
            this.colCheck_Emp.Visible = true;
            this.colCheck_Emp.VisibleIndex = 0;
            this.colCheck_Emp.Width = 40;
            // 
            // colPin
            // 
            this.colPin.Caption = "工号";
            this.colPin.Name = "colPin";
            this.colPin.Visible = true;
            this.colPin.VisibleIndex = 1;
            // 
            // colName
            // 
            this.colName.Caption = "姓名";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 2;
            // 
            // colLastName
            // 
            this.colLastName.Caption = "姓氏";
            this.colLastName.Name = "colLastName";
            this.colLastName.Visible = true;
            this.colLastName.VisibleIndex = 3;
            // 
            // colGender
            // 
            this.colGender.Caption = "性别";
            this.colGender.ColumnEdit = this.lueGender;
            this.colGender.Name = "colGender";
            this.colGender.Visible = true;
            this.colGender.VisibleIndex = 4;
            // 
            // lueGender
            // 
            this.lueGender.AutoHeight = false;
            this.lueGender.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lueGender.Name = "lueGender";
            // 
            // colCardNo
            // 
            this.colCardNo.Caption = "卡号";
            this.colCardNo.Name = "colCardNo";
            this.colCardNo.Visible = true;
            this.colCardNo.VisibleIndex = 5;
            // 
            // colDepartment
            // 
            this.colDepartment.Caption = "部门";
            this.colDepartment.ColumnEdit = this.lueDepartment;
            this.colDepartment.Name = "colDepartment";
            this.colDepartment.Visible = true;
            this.colDepartment.VisibleIndex = 6;
            // 
            // lueDepartment
            // 
            this.lueDepartment.AutoHeight = false;
            this.lueDepartment.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lueDepartment.Name = "lueDepartment";
            // 
            // EmpGroupList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.MenuPanelEx);
            this.DoubleBuffered = true;
            this.Name = "EmpGroupList";
            this.Size = new System.Drawing.Size(866, 446);
            this.MenuPanelEx.ResumeLayout(false);
            this.MenuPanelEx.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grd_view)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grd_mainView)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lueGender)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lueDepartment)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
