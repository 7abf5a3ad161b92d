/*
 * Runs the bulk add and update methods of several DAL services against a fresh Access database
 * made for each test, then reads every result back through the same service's GetList, GetModel,
 * Search or GetCount. The constructor sets the Access data type and builds the application in a
 * new folder. Dispose restores the data type and the DbHelperSQL connection string captured at
 * construction, clears DbHelperADODB's cached server, and deletes the folder. Theories that take a
 * DataType call UseDatabase first, so the next bulk write parses a string that names this test's
 * database file. The Database collection keeps xUnit from running these tests in parallel with
 * other classes that change the same process-wide statics.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using OBMEVAN.ConfigManager;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The ADODB bulk writes (a recordset's AddNew/Update on DbHelperADODB's connection string),
    /// each through the service OleDalPlug registers in the start's application, read back
    /// through the same DAL.
    /// </summary>
    [Collection("Database")]
    public class AdodbTests : IDisposable
    {
        private readonly string m_dir = TestDirs.New();
        private readonly IApplication m_app;
        /// <summary>
        /// Captured before any test runs, so Dispose can put back the process-wide string that
        /// UseDatabase overwrites.
        /// </summary>
        private readonly string m_sqlConnectionString = DbHelperSQL.connectionString;

        public AdodbTests()
        {
            // AppSite's data type is shared by the whole process, and a SqlServer theory may have
            // changed it, so it is set back to Access before the application is built.
            AppSite.Instance.DataType = DataType.Access;
            m_app = OBMEVAN.Access.Program.CreateApplication(m_dir);
        }

        public void Dispose()
        {
            AppSite.Instance.DataType = DataType.Access;
            DbHelperSQL.connectionString = m_sqlConnectionString;
            // Restoring the string alone is not enough: DbHelperADODB would go on using the server
            // it parsed from this test's database.
            ForgetSqlAddress();
            // The recursive delete removes the database file and anything else the application
            // wrote into the folder.
            Directory.Delete(m_dir, true);
        }

        /// <summary>
        /// The 006 DALs read through DbHelperSQL, so in both modes its string names the SQL Server
        /// stand-in over this test's database file.
        /// </summary>
        private void UseDatabase(DataType type)
        {
            AppSite.Instance.DataType = type;
            // Both modes use the same Access file in this test's folder. Only AppSite's type and
            // DbHelperSQL's string change.
            DbHelperSQL.connectionString = SqlServerStandIn.ConnectionString(Path.Combine(m_dir, OBMEVAN.Access.Program.DatabaseFile));
            ForgetSqlAddress();
        }

        /// <summary>
        /// DbHelperADODB parses DbHelperSQL's string once per process, while its Server is empty:
        /// emptied, it parses the current one.
        /// </summary>
        private static void ForgetSqlAddress()
        {
            // The private static field is reached by reflection. If it is renamed or stops being
            // static, GetField returns null and this line throws NullReferenceException.
            typeof(DbHelperADODB).GetField("Server", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        private T Dal<T>()
        {
            // GetService returns object. For an interface T, a null result casts to null, so a
            // missing registration shows up later as a NullReferenceException at the first call.
            return (T)m_app.GetService(typeof(T));
        }

        private static IEnumerable<DataRow> Rows(DataSet ds)
        {
            // Only the first table of the DataSet is read.
            return ds.Tables[0].Rows.Cast<DataRow>();
        }

        private static List<DevCmds> Commands(int count)
        {
            // A fixed time lets the stored commit time be compared exactly. Commands(3) gives
            // contents ending in Pin=0, Pin=1 and Pin=2, and only the first has CmdImmediately
            // set.
            DateTime now = new DateTime(2026, 5, 1, 8, 30, 0);
            return Enumerable.Range(0, count).Select(i => new DevCmds { SN_id = 5, CmdOperate_id = 1, CmdContent = "DATA UPDATE user Pin=" + i,
                CmdCommitTime = now, CmdTransTime = now, CmdOverTime = now, create_time = now, change_time = now, delete_time = now, CmdImmediately = i == 0 }).ToList();
        }

        private static List<UserInfo> Users(params string[] badges)
        {
            // Each badge gives one user whose card number is "55" plus the badge, so "202" becomes
            // "55202". The photo is three bytes, which is why the read-back length is expected to
            // be 3.
            return badges.Select(b => new UserInfo { BadgeNumber = b, Name = "User " + b, Gender = "F", CardNo = "55" + b, DefaultDeptId = 1,
                Birthday = new DateTime(1990, 1, 2), HiredDay = new DateTime(2020, 3, 4), AccStartDate = new DateTime(2026, 1, 1), Photo = new byte[] { 0xFF, 0xD8, 1 } }).ToList();
        }

        private static List<PersonnelIssuecard> Cards(params int[] users)
        {
            // The card number is "10" plus the user id, so user 2 gets "102".
            return users.Select(u => new PersonnelIssuecard { UserID_id = u, cardno = "10" + u, isvalid = true, issuedate = DateTime.Today,
                effectivenessdate = DateTime.Today, failuredate = DateTime.Today.AddYears(1), create_time = DateTime.Today, change_time = DateTime.Today, delete_time = DateTime.Today }).ToList();
        }

        [Fact]
        public void AccLevelsetDoorGroupAddnewStoresEveryDoor()
        {
            IAccLevelsetDoorGroup dal = Dal<IAccLevelsetDoorGroup>();
            List<AccLevelsetDoorGroup> list = Enumerable.Range(1, 3).Select(i => new AccLevelsetDoorGroup { acclevelset_id = 7, accdoor_id = i, accdoor_no_exp = i, accdoor_device_id = 2, level_timeseg_id = 1 }).ToList();

            Assert.True(dal.AccLevelsetDoorGroup_Addnew(list));
            // The ids are sorted because the test does not depend on the order in which the bulk
            // write stores rows.
            Assert.Equal(new[] { 1, 2, 3 }, Rows(dal.GetList("acclevelset_id=7")).Select(r => dal.DataConvert(r).accdoor_id).OrderBy(i => i));
        }

        [Fact]
        public void DevCmdsAddListStoresEveryCommand()
        {
            IDevCmds dal = Dal<IDevCmds>();

            // Add returns the number of rows written, 3 here.
            Assert.Equal(3, dal.Add(Commands(3)));
            // Sorting by id recovers insertion order, so contents and flags line up with
            // Commands(3).
            List<DevCmds> read = Rows(dal.GetList("SN_id=5")).Select(dal.DataConvert).OrderBy(m => m.id).ToList();
            Assert.Equal(Commands(3).Select(m => m.CmdContent), read.Select(m => m.CmdContent));
            Assert.Equal(new[] { true, false, false }, read.Select(m => m.CmdImmediately));
            Assert.Equal(new DateTime(2026, 5, 1, 8, 30, 0), read[2].CmdCommitTime);
        }

        [Fact]
        public void PersonnelIssuecardAddReplacesEachUsersCard()
        {
            IPersonnelIssuecard dal = Dal<IPersonnelIssuecard>();
            Assert.Equal(2, dal.Add(Cards(1, 2)));

            List<PersonnelIssuecard> again = Cards(1);
            again[0].cardno = "999";
            // The second Add covers only user 1 and returns 1. User 1 then holds "999" while user
            // 2 keeps "102", so Add replaces a user's card instead of adding one.
            Assert.Equal(1, dal.Add(again));
            Assert.Equal("999", dal.GetModel(dal.Search(1)).cardno);
            Assert.Equal("102", dal.GetModel(dal.Search(2)).cardno);
            Assert.False(dal.Exists(1));
        }

        [Fact]
        public void PersonnelIssuecardAddExAppendsEveryCard()
        {
            IPersonnelIssuecard dal = Dal<IPersonnelIssuecard>();

            // Unlike Add, AddEx keeps both cards for user 4, so ids 1 to 3 hold "104", "104" and
            // "105".
            Assert.Equal(3, dal.AddEx(Cards(4, 4, 5)));
            Assert.Equal(new[] { "104", "104", "105" }, Enumerable.Range(1, 3).Select(id => dal.GetModel(id).cardno));
        }

        [Theory]
        [InlineData(DataType.Access)]
        [InlineData(DataType.SqlServer)]
        public void AccLevelsetEmpAddnewStoresEveryEmployee(DataType type)
        {
            UseDatabase(type);
            IAccLevelsetEmp dal = Dal<IAccLevelsetEmp>();

            Assert.True(dal.AccLevelsetEmp_Addnew(Enumerable.Range(1, 3).Select(i => new AccLevelsetEmp { acclevelset_id = 9, employee_id = i }).ToList()));
            Assert.Equal(new[] { 1, 2, 3 }, Rows(dal.GetList("acclevelset_id=9")).Select(r => dal.DataConvert(r).employee_id).OrderBy(i => i));
        }

        [Theory]
        [InlineData(DataType.Access)]
        [InlineData(DataType.SqlServer)]
        public void UserInfoAddListStoresEveryUser(DataType type)
        {
            UseDatabase(type);
            IUserInfo dal = Dal<IUserInfo>();

            Assert.Equal(3, dal.Add(Users("201", "202", "203")));
            UserInfo read = dal.GetModel(dal.GetUserID("202"));
            // Comparing one object array reports every mismatching field in a single failure.
            Assert.Equal(new object[] { "User 202", "F", "55202", new DateTime(1990, 1, 2), new DateTime(2026, 1, 1), 3 },
                new object[] { read.Name, read.Gender, read.CardNo, read.Birthday, read.AccStartDate, read.Photo.Length });
            // Users never sets AccEndDate, so the stored value reads back as null.
            Assert.Null(read.AccEndDate);
        }

        [Theory]
        [InlineData(DataType.Access)]
        [InlineData(DataType.SqlServer)]
        public void UserInfoUpdateListChangesEveryUser(DataType type)
        {
            UseDatabase(type);
            IUserInfo dal = Dal<IUserInfo>();
            dal.Add(Users("301", "302"));
            // Users are read back by badge to get the UserId the database assigned before editing
            // them.
            List<UserInfo> list = new[] { "301", "302" }.Select(b => dal.GetModel(dal.GetUserID(b))).ToList();
            list.ForEach(u => { u.City = "Lyon"; u.Name = "Renamed " + u.BadgeNumber; });

            Assert.True(dal.Update(list));
            Assert.Equal(new[] { "Renamed 301/Lyon", "Renamed 302/Lyon" }, list.Select(u => dal.GetModel(u.UserId)).Select(u => u.Name + "/" + u.City));
        }

        [Fact]
        public void BulkWriteToAMissingColumnStoresNothingAndReturnsZero()
        {
            IDevCmds dal = Dal<IDevCmds>();
            // The renamed column exists only in this test's database file. With two commands
            // written and none counted, the failed bulk write stores no row at all.
            DbHelperOleDb.ExecuteSql("alter table devcmds rename column CmdContent to CmdText");

            Assert.Equal(0, dal.Add(Commands(2)));
            Assert.Equal(0, dal.GetCount("SN_id=5"));
        }
    }
}
