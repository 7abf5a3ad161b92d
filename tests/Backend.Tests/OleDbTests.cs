/*
 * Checks the rules the Access DALs depend on, one per test, each on the database of a newly
 * created application: positional parameter binding, a repeated parameter name, GetMaxId, ciphered
 * door passwords, duplicate keys, DbHelperOleDbEx's shared connection, and Access-only SQL. Some
 * tests write through one method and read the row back through GetModel or a raw DbHelperOleDb
 * query. Others count rows after a second DAL call changes them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The rules the Access data jobs rest on, through the services of the start's application on a
    /// fresh database: parameters bound by position, GetMaxID, the ciphered door passwords, errors,
    /// and the Access SQL (TOP, #date#) the engine behind the OleDb provider is given.
    /// </summary>
    [Collection("Database")]
    public class OleDbTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own folder and
        /// database.
        /// </summary>
        private readonly IApplication m_app = OBMEVAN.Access.Program.CreateApplication(TestDirs.New());

        private T Dal<T>()
        {
            return (T)m_app.GetService(typeof(T));
        }

        [Fact]
        public void ParametersBindByPositionWhateverTheirNames()
        {
            // AccMonitorLogDal.Add names the parameter "@description" for the marker "@p_description".
            IAccMonitorLog dal = Dal<IAccMonitorLog>();
            dal.Add(new AccMonitorLog { description = "door forced", event_point_name = "Door 1", time = new DateTime(2026, 5, 6, 7, 8, 9) });

            // The first row added to the empty table is read back as id 1.
            AccMonitorLog back = dal.GetModel(1);
            Assert.Equal("door forced", back.description);
            Assert.Equal("Door 1", back.event_point_name);
            Assert.Equal(new DateTime(2026, 5, 6, 7, 8, 9), back.time);
        }

        [Fact]
        public void ANameUsedTwiceIsOneParameter()
        {
            // Update binds 6 parameters to "set id=@p_id, … where id=@p_id".
            IAccLevelsetDoorGroup dal = Dal<IAccLevelsetDoorGroup>();
            dal.Add(new AccLevelsetDoorGroup { acclevelset_id = 1, accdoor_id = 2 });
            dal.Add(new AccLevelsetDoorGroup { acclevelset_id = 1, accdoor_id = 3 });

            Assert.True(dal.Update(new AccLevelsetDoorGroup { id = 2, acclevelset_id = 5, accdoor_id = 6, level_timeseg_id = 7 }));
            Assert.Equal(7, dal.GetModel(2).level_timeseg_id);
            // Only row 2 changes: row 1 keeps accdoor_id 2, so the where clause matched one id.
            Assert.Equal(2, dal.GetModel(1).accdoor_id);
        }

        [Fact]
        public void GetMaxIdIsOneOnAnEmptyTableThenMaxPlusOne()
        {
            // AccHolidaysDal.Add writes the id GetMaxId gives.
            IAccHolidays dal = Dal<IAccHolidays>();
            Assert.Equal(1, dal.GetMaxId());
            dal.Add(new AccHolidays { holiday_name = "New Year", start_date = new DateTime(2027, 1, 1), end_date = new DateTime(2027, 1, 1) });
            // After one row with id 1, GetMaxId returns 1 + 1 = 2.
            Assert.Equal(2, dal.GetMaxId());
            Assert.Equal("New Year", dal.GetModel(1).holiday_name);
        }

        [Fact]
        public void DoorPasswordsAreStoredCipheredAndReadBackPlain()
        {
            IAccDoor dal = Dal<IAccDoor>();
            dal.Add(new AccDoor { door_name = "Front", force_pwd = "1234", supper_pwd = "999999" });

            // Read raw through DbHelperOleDb, so the values are the ones stored, before the DAL
            // deciphers them.
            DataRow stored = DbHelperOleDb.Query("select force_pwd, supper_pwd from acc_door").Tables[0].Rows[0];
            Assert.DoesNotContain("1234", stored["force_pwd"].ToString());
            Assert.NotEqual("", stored["force_pwd"].ToString());
            AccDoor back = dal.GetModel(1);
            Assert.Equal("1234", back.force_pwd);
            Assert.Equal("999999", back.supper_pwd);
            // The upper-case name finds the door stored as "Front".
            Assert.True(dal.Exists("FRONT"));
        }

        [Fact]
        public void ADuplicateKeyFailsAndKeepsTheFirstRow()
        {
            IAttParam dal = Dal<IAttParam>();
            dal.Add(new AttParam { PARANAME = "CompanyName", PARAVALUE = "first" });

            // The second Add with the same PARANAME throws, and the first value remains.
            Assert.ThrowsAny<Exception>(() => dal.Add(new AttParam { PARANAME = "CompanyName", PARAVALUE = "second" }));
            Assert.Equal("first", dal.GetModel("CompanyName").PARAVALUE);
        }

        [Fact]
        public void TheSharedConnectionRunsOnlyWhileTheCallerHoldsItOpen()
        {
            // DevCmdsDal.AddEx runs on DbHelperOleDbEx's connection, which IAccDoor.IsConnectDb opens.
            IDevCmds dal = Dal<IDevCmds>();
            dal.AddEx(new DevCmds { SN_id = 1, CmdContent = "DATA QUERY" });
            // Without IsConnectDb(true), AddEx does not throw, but it stores nothing.
            Assert.Equal(0, dal.GetCount(""));

            Dal<IAccDoor>().IsConnectDb(true);
            dal.AddEx(new DevCmds { SN_id = 1, CmdContent = "DATA QUERY" });
            // The connection is closed again before counting, and the one command written while it
            // was open remains.
            Dal<IAccDoor>().IsConnectDb(false);
            Assert.Equal(1, dal.GetCount(""));
        }

        [Fact]
        public void TopAndDateLiteralsOfAccessSqlRun()
        {
            // BioTemplateDAL.GetModel selects "top 1"; DevCmdsDal.Clear deletes by a #date# literal
            // the done commands sent more than a month ago.
            IBioTemplate bio = Dal<IBioTemplate>();
            bio.Add(new List<BioTemplate> { new BioTemplate { UserID = 7, BadgeNumber = "7", Version = "10" } });
            Assert.Equal("7", bio.GetModel(1).BadgeNumber);

            IDevCmds cmds = Dal<IDevCmds>();
            cmds.Add(new DevCmds { status = 1, CmdContent = "old", CmdCommitTime = DateTime.Now.AddMonths(-2) });
            cmds.Add(new DevCmds { status = 1, CmdContent = "new", CmdCommitTime = DateTime.Now.AddDays(-1) });
            cmds.Add(new DevCmds { status = 0, CmdContent = "old, not done", CmdCommitTime = DateTime.Now.AddMonths(-2) });
            // Only the done command from two months ago goes. The recent done command and the old
            // command with status 0 stay, which leaves 2 rows.
            cmds.Clear();
            Assert.Equal(2, cmds.GetCount(""));
            Assert.Equal(0, cmds.GetCount("CmdContent='old'"));
        }
    }
}
