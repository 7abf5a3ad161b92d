/*
 * Drives the multi-card group screen end to end. The constructor seeds a fresh SQLite file through
 * Insert, points DbHelperSQL at it through SqlServerStandIn, builds the application, shows
 * MainForm and waits until EmpGroupList has loaded its member table. Each test reaches the
 * screen's private fields and handlers by reflection through Field and Call, and answers the modal
 * dialogs they open with Answer's timer. For handlers that continue on a worker thread, RunJob
 * waits until WaitForm's close box appears. Results are checked in the tables through
 * DbHelperOleDb and on the two devices through DeviceUser; Dispose restores the shared static
 * connection string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using OBMEVAN.Access;
using OBMEVAN.Access.door;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The multi-card group screen: EmpGroupList on MainForm over a database filled here, its
    /// toolbar handlers driven as the buttons call them, dialogs answered by a timer, and the changes
    /// checked in the tables and on the panel stand-ins of the two devices in the group's access level
    /// (device 1 PullSDK gets the whole user, device 2 ZKEmotion only the user's group).
    /// </summary>
    [Collection("Database")]
    public class ScreenTests : IDisposable
    {
        /// <summary>
        /// Counts instances across the process, so each instance's pair of device addresses differs
        /// from every earlier instance's.
        /// </summary>
        private static int s_panel;
        /// <summary>
        /// Per-test directory holding the database file; Dispose deletes it.
        /// </summary>
        private readonly string m_dir = TestDirs.New();
        /// <summary>
        /// DbHelperSQL.connectionString is static, so its value at construction is kept here and
        /// put back in Dispose for the tests that run later.
        /// </summary>
        private readonly string m_saved = DbHelperSQL.connectionString;
        private readonly string[] m_ip;
        private readonly MainForm m_form;
        /// <summary>
        /// Assumes the screen is the form's first control; the cast throws if it is not.
        /// </summary>
        private readonly EmpGroupList m_list;
        /// <summary>
        /// Type names of the modal dialogs Answer handled, in the order they appeared; tests
        /// compare it to learn which dialogs were shown.
        /// </summary>
        private readonly List<string> m_dialogs = new List<string>();

        public ScreenTests()
        {
            // Interlocked keeps the numbers distinct even if two instances are built at once.
            int n = Interlocked.Increment(ref s_panel);
            // Index 0 is device 1 (PullSDK) and index 1 is device 2 (ZKEmotion), matching the
            // Machines rows inserted below.
            m_ip = new[] { "10.212." + n + ".1", "10.212." + n + ".2" };
            // Set before the application and form are created, so every SQL Server call from here
            // on reaches this directory's file.
            DbHelperSQL.connectionString = SqlServerStandIn.ConnectionString(Path.Combine(m_dir, Program.DatabaseFile));
            // The screen and the helpers DeviceUser and Connect get their services from this
            // static application.
            MainForm._ia = Program.CreateApplication(m_dir);
            // The count is discarded; the query only runs the Access helper against the new file
            // before Insert writes rows straight into it.
            DbHelperOleDb.GetSingle("select count(*) from USERINFO");

            Insert("DEPARTMENTS", "DEPTID,DEPTNAME", 1, "Head office");
            Insert("DEPARTMENTS", "DEPTID,DEPTNAME", 2, "Works");
            Insert("acc_morecardempgroup", "id,group_name,change_operator", 1, "Managers", "admin");
            Insert("acc_morecardempgroup", "id,group_name,change_operator", 2, "Guards", "admin");
            string[] names = { "Alice", "Bob", "Carol", "Dave", "Eve" };
            // Alice, Bob and Carol join group 1 (Managers), Dave joins group 2 (Guards), and Eve
            // has no group, so she is the only user the member picker offers.
            object[] groups = { 1, 1, 1, 2, DBNull.Value };
            for (int i = 0; i < 5; i++)
            {
                // USERID and badge are both i+1. Gender alternates F, M, F, M, F; department
                // alternates 1, 2; the card is 1001+i, so Eve (i=4) holds card 1005.
                Insert("USERINFO", "USERID,Badgenumber,Name,Gender,CardNo,DEFAULTDEPTID,morecard_group_id",
                    i + 1, (i + 1).ToString(), names[i], i % 2 == 0 ? "F" : "M", (1001 + i).ToString(), i % 2 + 1, groups[i]);
                // Every user is in access level 1, so a change to any user is pushed to both
                // devices of that level.
                Insert("acc_levelset_emp", "acclevelset_id,employee_id", 1, i + 1);
            }
            for (int i = 0; i < 2; i++)
            {
                Insert("Machines", "ID,MachineAlias,IP,Port,ConnectType,CommPassword,DevSDKType", i + 1, "door" + i, m_ip[i], 4370, 1, "", i == 0 ? (int)SDKType.PullSDK : (int)SDKType.ZKEmotion);
                // Both doors belong to level 1, which links the level's users to device 1 and
                // device 2.
                Insert("acc_levelset_door_group", "acclevelset_id,accdoor_id,accdoor_device_id", 1, i + 1, i + 1);
            }
            Insert("acc_morecardset", "id,comb_name,door_id", 1, "Two managers", 1);
            // Combination 1 needs 2 openers from group 1. This refuses deleting Managers and
            // refuses leaving Managers with fewer than two members.
            Insert("acc_morecardgroup", "comb_id,group_id,opener_number", 1, 1, 2);

            m_form = new MainForm();
            m_form.Show();
            m_list = (EmpGroupList)m_form.Controls[0];
            // Tests start only after the screen has filled dtEmp, which happens while the loop
            // pumps messages.
            Pump(() => Field<DataTable>("dtEmp") != null);
        }

        public void Dispose()
        {
            // WaitForm and FrmShowUpdata are singletons that outlive the form, so they are
            // disposed separately.
            m_form.Dispose();
            WaitForm.Instance.Dispose();
            FrmShowUpdata.Instance.Dispose();
            DbHelperSqlDbEx.Close();
            DbHelperSQL.connectionString = m_saved;
            // An IOException from a file still held open is swallowed, so cleanup cannot fail a
            // test.
            try { Directory.Delete(m_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void ListsTheGroupsAndTheFocusedGroupsMembersWithDepartmentAndGender()
        {
            // Groups are listed in insertion order, and the first one, Managers, is focused, so
            // dtEmp holds its three members.
            Assert.Equal(new[] { "Managers", "Guards" }, Field<DataTable>("dtGroup").Rows.Cast<DataRow>().Select(r => r["group_name"].ToString()));
            Assert.Equal(new[] { "Alice", "Bob", "Carol" }, Members());

            DataGridViewRow alice = Field<DevExpress.XtraGrid.GridControl>("gridControl1").Grid.Rows[0];
            Assert.Equal("Head office", alice.Cells["colDepartment"].FormattedValue);
            // The expected gender text is looked up in the screen's own dtGender rather than
            // written out here.
            Assert.Equal(Field<DataTable>("dtGender").Select("value='F'")[0]["text"], alice.Cells["colGender"].FormattedValue);
        }

        [Fact]
        public void AddsAGroupAndEditsItsName()
        {
            // The add dialog is filled with the name and confirmed by Edit inside the timer.
            Answer(f => Edit(f, "Visitors"), () => Call("btn_add_Click"));
            DataRow added = Field<DataTable>("dtGroup").Select("group_name='Visitors'").Single();

            // The check column marks the row the edit handler works on.
            added["check"] = true;
            Answer(f => Edit(f, "Guests"), () => Call("btn_edit_Click"));

            // Adding and editing both opened the same dialog type, once each.
            Assert.Equal(new[] { "MultiCardOpenGroupEdit", "MultiCardOpenGroupEdit" }, m_dialogs);
            Assert.Equal("Guests", DbHelperOleDb.GetSingle("select group_name from acc_morecardempgroup where id=" + added["id"]));
            Assert.Equal(new[] { "Managers", "Guards", "Guests" }, Field<DataTable>("dtGroup").Rows.Cast<DataRow>().Select(r => r["group_name"].ToString()));
        }

        [Fact]
        public void DeletesTheCheckedGroupAndPushesItsMembersWithoutGroup()
        {
            // Row 1 is Guards, whose only member is Dave, and no combination uses it.
            Field<DataTable>("dtGroup").Rows[1]["check"] = true;
            RunJob("btn_delete_Click");

            // Only the confirmation box appeared; there was no warning.
            Assert.Equal(new[] { "MessageBoxForm" }, m_dialogs);
            Assert.Equal(0, Convert.ToInt32(DbHelperOleDb.GetSingle("select count(*) from acc_morecardempgroup where id=2")));
            // Convert.ToInt32 would throw on DBNull, so this proves the column now holds 0 rather
            // than null.
            Assert.Equal(0, Convert.ToInt32(DbHelperOleDb.GetSingle("select morecard_group_id from USERINFO where USERID=4")));
            // Device 1 (PullSDK) is sent the whole user, so the name matches the table, and the
            // group is 0.
            ObjUser dave = DeviceUser(0, "4");
            Assert.Equal("Dave", dave.Name);
            Assert.Equal("0", dave.Group);
            Assert.Equal("0", DeviceUser(1, "4").Group);
            Assert.Contains("Guards", WaitInfos());
            Assert.True(FrmShowUpdata.Instance.Visible);
        }

        [Fact]
        public void AddsMembersThroughThePickerAndPushesThemWithTheGroup()
        {
            // device 2 already holds Eve: the ZKEmotion device gets only her group, her other fields stay
            Connect(1);
            ((IUser)MainForm._ia.GetService(typeof(IUser))).Add(new ObjUser { Pin = "5", Name = "Eve on device", Group = "0" });
            ((IDeviceServer)MainForm._ia.GetService(typeof(IDeviceServer))).Disconnect();

            // The picker offers only Eve (badge 5), since every other user already has a group;
            // her row is checked and the dialog confirmed.
            Answer(f =>
            {
                DataTable users = (DataTable)((DataGridView)f.Controls["grdUser"]).DataSource;
                Assert.Equal(new[] { "5" }, users.Rows.Cast<DataRow>().Select(r => r["BadgeNumber"].ToString()));
                users.Rows[0]["check"] = true;
                ((Button)f.Controls["btnOK"]).PerformClick();
            }, () => Call("btnAddEmp_Click"));
            // The close box on WaitForm shows the push has finished.
            Pump(() => WaitForm.Instance.ControlBox);

            Assert.Equal(new[] { "SelectedMultiPersonnelForm" }, m_dialogs);
            Assert.Equal(1, Convert.ToInt32(DbHelperOleDb.GetSingle("select morecard_group_id from USERINFO where USERID=5")));
            Assert.Equal(new[] { "Alice", "Bob", "Carol", "Eve" }, Members());
            ObjUser eve = DeviceUser(0, "5");
            // Device 1 receives the table's name, Eve's card 1005 and group 1.
            Assert.Equal(new[] { "Eve", "1005", "1" }, new[] { eve.Name, eve.CardNo, eve.Group });
            eve = DeviceUser(1, "5");
            // Device 2 keeps the name it already held; only the group changed to 1.
            Assert.Equal(new[] { "Eve on device", "1" }, new[] { eve.Name, eve.Group });
            Assert.True(FrmShowUpdata.Instance.Visible);
        }

        [Fact]
        public void RemovesTheCheckedMembersAndPushesThemWithoutGroup()
        {
            // dtEmp holds the focused group's members, so this checks Carol in Managers.
            Field<DataTable>("dtEmp").Select("Name='Carol'")[0]["check"] = true;
            RunJob("btnDeleteEmp_Click");

            Assert.Equal(new[] { "MessageBoxForm" }, m_dialogs);
            Assert.Equal(0, Convert.ToInt32(DbHelperOleDb.GetSingle("select morecard_group_id from USERINFO where USERID=3")));
            Assert.Equal(new[] { "Alice", "Bob" }, Members());
            // Each DeviceUser call connects and disconnects anew, so device 1 is read twice here.
            Assert.Equal(new[] { "Carol", "0" }, new[] { DeviceUser(0, "3").Name, DeviceUser(0, "3").Group });
            Assert.Equal("0", DeviceUser(1, "3").Group);
        }

        [Fact]
        public void RefusesToDeleteAGroupThatADoorCombinationUses()
        {
            // Row 0 is Managers, the group combination 1 depends on.
            Field<DataTable>("dtGroup").Rows[0]["check"] = true;
            RunJob("btn_delete_Click");

            Assert.Equal(1, Convert.ToInt32(DbHelperOleDb.GetSingle("select count(*) from acc_morecardempgroup where id=1")));
            // All three Managers members keep their group.
            Assert.Equal(3, Convert.ToInt32(DbHelperOleDb.GetSingle("select count(*) from USERINFO where morecard_group_id=1")));
            // A null result means device 1 has no user 1, so nothing was pushed.
            Assert.Null(DeviceUser(0, "1"));
            // The refusal is reported in WaitForm's text while it stays open, and the upload
            // window never opens.
            Assert.True(WaitForm.Instance.Visible);
            Assert.Contains("Managers", WaitInfos());
            Assert.False(FrmShowUpdata.Instance.Visible);
        }

        [Fact]
        public void RefusesToRemoveMembersBelowACombinationsOpenerNumber()
        {
            // Checks Bob and Carol, which would leave Managers with one member against the
            // combination's opener number of 2.
            foreach (DataRow member in Field<DataTable>("dtEmp").Select("Name<>'Alice'"))
            {
                member["check"] = true;
            }
            // Any dialog would be answered OK; the only one seen was the warning, so no
            // confirmation followed it.
            Answer(f => f.DialogResult = DialogResult.OK, () => Call("btnDeleteEmp_Click"));

            // one warning and no confirmation: nothing is changed or pushed
            Assert.Equal(new[] { "MessageBoxForm" }, m_dialogs);
            Assert.Equal(3, Convert.ToInt32(DbHelperOleDb.GetSingle("select count(*) from USERINFO where morecard_group_id=1")));
            Assert.Null(DeviceUser(0, "2"));
            // WaitForm never opened because no job was started.
            Assert.False(WaitForm.Instance.Visible);
        }

        #region helpers

        /// <summary>
        /// a row straight into the SQLite file behind the stand-ins
        /// </summary>
        private void Insert(string table, string columns, params object[] values)
        {
            // Each call opens its own connection, so every row is written before the next Insert
            // runs.
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path.Combine(m_dir, Program.DatabaseFile)))
            using (SqliteCommand command = connection.CreateCommand())
            {
                connection.Open();
                // The columns are spliced in as given and the values become @p0, @p1 and so on.
                // For example, DEPARTMENTS with DEPTID,DEPTNAME gives "insert into [DEPARTMENTS]
                // (DEPTID,DEPTNAME) values (@p0,@p1)". The value count must match the column list.
                command.CommandText = "insert into [" + table + "] (" + columns + ") values (" + string.Join(",", values.Select((v, i) => "@p" + i)) + ")";
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                command.ExecuteNonQuery();
            }
        }

        private T Field<T>(string name)
        {
            // Reads a private instance field; a wrong name makes GetField return null, and this
            // line throws.
            return (T)typeof(EmpGroupList).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_list);
        }

        private void Call(string handler)
        {
            // Calls the handler as a button click would, with the screen as sender. It runs on the
            // test thread, so any modal dialog it opens blocks here until Answer's timer closes
            // it.
            typeof(EmpGroupList).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_list, new object[] { m_list, EventArgs.Empty });
        }

        private IEnumerable<string> Members()
        {
            return Field<DataTable>("dtEmp").Rows.Cast<DataRow>().Select(r => r["Name"].ToString());
        }

        private static string WaitInfos()
        {
            // The text accumulated in WaitForm's private m_infos box, which tests search for group
            // names.
            return ((TextBox)typeof(WaitForm).GetField("m_infos", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(WaitForm.Instance)).Text;
        }

        /// <summary>
        /// runs a handler that asks for confirmation (answered OK) and then works on a worker thread,
        /// until the progress window can be closed
        /// </summary>
        private void RunJob(string handler)
        {
            // The confirmation is answered OK, and the handler then starts its work.
            Answer(f => f.DialogResult = DialogResult.OK, () => Call(handler));
            // Waits for the work to end, which WaitForm shows by enabling its close box.
            Pump(() => WaitForm.Instance.ControlBox);
        }

        /// <summary>
        /// runs the action while a timer hands each modal dialog that opens to the answer
        /// </summary>
        private void Answer(Action<Form> answer, Action action)
        {
            // Dialogs already answered stay in this set, so a dialog still open on a later tick is
            // not answered twice.
            HashSet<Form> seen = new HashSet<Form>();
            // A Windows Forms timer ticks through the message loop, which a modal dialog keeps
            // running. The ticks therefore fire while action is blocked in ShowDialog.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // The list is copied first, because answering a dialog can close it and change
                    // OpenForms during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // The main form is not modal, so only dialogs pass this check.
                        if (f.Modal && f.Visible && seen.Add(f))
                        {
                            m_dialogs.Add(f.GetType().Name);
                            answer(f);
                        }
                    }
                };
                timer.Start();
                // The timer is disposed once action returns, so dialogs opened later are not
                // answered.
                action();
            }
        }

        private static void Edit(Form dialog, string name)
        {
            // Expects the name box and OK button directly on the dialog, under these control
            // names.
            dialog.Controls["txtName"].Text = name;
            ((Button)dialog.Controls["btnOK"]).PerformClick();
        }

        private static void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                // After 30 seconds the assertion fails the test instead of hanging it.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(30), "timed out");
                // DoEvents processes the UI thread's queued messages, including work the handlers'
                // worker threads post back, while the loop waits.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private void Connect(int device)
        {
            IDeviceServer server = (IDeviceServer)MainForm._ia.GetService(typeof(IDeviceServer));
            // Targets one of this instance's two addresses.
            server.InitDevice(new Machines { IP = m_ip[device], Port = 4370, ConnectType = 1, CommPassword = "" });
            // The test stops here unless Connect returns 0.
            Assert.Equal(0, server.Connect());
        }

        /// <summary>
        /// the user row a device holds for the pin, read back through the device services
        /// </summary>
        private ObjUser DeviceUser(int device, string pin)
        {
            Connect(device);
            int ret = 0;
            // Filters on the pin; the device services return null when the device holds no match.
            List<ObjUser> users = ((IUser)MainForm._ia.GetService(typeof(IUser))).GetList("Pin=" + pin, "", ref ret);
            ((IDeviceServer)MainForm._ia.GetService(typeof(IDeviceServer))).Disconnect();
            // Single throws if the device holds more than one row for the pin.
            return users == null ? null : users.Single();
        }

        #endregion
    }
}
