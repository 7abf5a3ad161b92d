/*
 * Starts one SQL Server protocol listener per test process, loaded from SqlServer.exe, and
 * exercises the SQL Server data classes against it. SqlServerStandIn.Port starts the listener
 * under a lock on first use, and ConnectionString puts a database file path in Initial Catalog.
 * Each SqlServerTests instance points the static DbHelperSQL.connectionString at its own
 * directory's file, builds the application that gives the data classes through Dal, and undoes all
 * of it in Dispose. Models are saved through Filled so that no parameter is null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using OBMEVAN.Access;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The SQL Server stand-in (stubs/SqlServer) for the whole test process, started on first use on a
    /// free port. A login whose Initial Catalog is a full path works on that database file (made from
    /// Schema.sql when it does not exist yet).
    /// </summary>
    public static class SqlServerStandIn
    {
        /// <summary>
        /// Guards the start, so concurrent first calls still start a single listener.
        /// </summary>
        private static readonly object s_lock = new object();
        /// <summary>
        /// Kept as object because the listener's type is only known after its assembly is loaded at
        /// run time.
        /// </summary>
        private static object s_server;

        public static int Port
        {
            get
            {
                lock (s_lock)
                {
                    if (s_server == null)
                    {
                        // the stand-in's program, beside the tests through the project reference to stubs/SqlServer
                        string dir = Path.GetDirectoryName(new Uri(typeof(SqlServerStandIn).Assembly.CodeBase).LocalPath);
                        // The second argument of GetType makes it throw if the type is missing,
                        // rather than return null.
                        Type listener = Assembly.LoadFrom(Path.Combine(dir, "SqlServer.exe")).GetType("SqlServer.TdsListener", true);
                        // Port 0 leaves the choice of a free port to the listener. A default
                        // database goes in a fresh directory, with the schema file next to the
                        // tests.
                        s_server = Activator.CreateInstance(listener, 0, Path.Combine(TestDirs.New(), "default.mdb"), Path.Combine(dir, "Schema.sql"));
                        listener.GetMethod("Start").Invoke(s_server, null);
                    }
                    // Read on every call by reflection; the lock also covers this read.
                    return (int)s_server.GetType().GetProperty("Port").GetValue(s_server, null);
                }
            }
        }

        public static string ConnectionString(string databaseFile)
        {
            // Initial Catalog carries the whole file path, which the listener opens or creates
            // from the schema.
            return "Data Source=127.0.0.1," + Port + ";Initial Catalog=" + databaseFile + ";User ID=sa;Password=";
        }
    }

    /// <summary>
    /// The SQL Server data classes' jobs through the services OleDalPlug registers in the
    /// start's application, with DbHelperSQL pointed at the stand-in over the same database file the
    /// Access classes open.
    /// </summary>
    [Collection("Database")]
    public class SqlServerTests : IDisposable
    {
        /// <summary>
        /// The fixed time Filled writes into every unset date; the user test compares Birthday with
        /// it.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 5, 6, 8, 30, 0);
        private readonly string m_dir = TestDirs.New();
        private readonly string m_saved = DbHelperSQL.connectionString;
        private readonly IApplication m_app;

        public SqlServerTests()
        {
            // Set before CreateApplication, so the data classes it registers connect to this
            // test's file.
            DbHelperSQL.connectionString = SqlServerStandIn.ConnectionString(Path.Combine(m_dir, Program.DatabaseFile));
            m_app = Program.CreateApplication(m_dir);
        }

        public void Dispose()
        {
            DbHelperSqlDbEx.Close();
            DbHelperSQL.connectionString = m_saved;
            // Clears SqlClient's pooled connections to the listener, so none stays open after the
            // directory is removed.
            SqlConnection.ClearAllPools();
            try { Directory.Delete(m_dir, true); } catch (IOException) { }
        }

        private T Dal<T>()
        {
            // Returns null if nothing was registered for T.
            return (T)m_app.GetService(typeof(T));
        }

        /// <summary>
        /// SqlClient sends a parameter whose value is null as "not supplied", which SQL Server
        /// refuses, so a model is saved with every string, byte array and date filled in.
        /// </summary>
        private static T Filled<T>(T model)
        {
            // Only writable properties without index parameters are filled.
            foreach (PropertyInfo p in typeof(T).GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                object value = p.GetValue(model, null);
                if (p.PropertyType == typeof(string) && value == null) p.SetValue(model, "", null);
                if (p.PropertyType == typeof(byte[]) && value == null) p.SetValue(model, new byte[0], null);
                // DateTime.MinValue counts as unset, as does a null DateTime?. Either becomes Day.
                if ((p.PropertyType == typeof(DateTime) || p.PropertyType == typeof(DateTime?)) && (value == null || (DateTime)value == DateTime.MinValue)) p.SetValue(model, Day, null);
            }
            return model;
        }

        private int AddUser(string badge, string name)
        {
            IUserInfo users = Dal<IUserInfo>();
            // Add returns 1 for the inserted row. The generated id is then looked up by badge.
            Assert.Equal(1, users.Add(Filled(new UserInfo { BadgeNumber = badge, Name = name, CardNo = "C" + badge, Photo = new byte[] { 0xFF, 0xD8, 1, 2 } })));
            return users.GetUserID(badge);
        }

        [Fact]
        public void Machines_add_change_find_list_and_delete()
        {
            IMachines machines = Dal<IMachines>();
            // The first machine sets nearly every field, so GetModel can show each one surviving
            // the round trip; the second is minimal.
            Assert.Equal(1, machines.Add(Filled(new Machines { MachineAlias = "Gate", IP = "192.168.1.201", Port = 4370, sn = "SN01", ConnectType = 0, MachineNumber = 5, SerialPort = 1, Enabled = true, IsTFTMachine = true, DevSDKType = SDKType.PullSDK, ParamValues = new byte[] { 9, 8, 7 }, UDataTableDescription = "user=1" })));
            Assert.Equal(1, machines.Add(Filled(new Machines { MachineAlias = "Door", IP = "192.168.1.202", sn = "SN02" })));
            Assert.True(machines.ExistsIP("192.168.1.201"));
            // Matches the first machine's MachineNumber 5 and SerialPort 1.
            Assert.True(machines.ExistsRS485(5, 1));
            int id = int.Parse(machines.GetList("sn='SN01'").Tables[0].Rows[0]["ID"].ToString());

            Machines gate = machines.GetModel(id);
            Assert.Equal("Gate", gate.MachineAlias);
            Assert.True(gate.Enabled);
            Assert.True(gate.IsTFTMachine);
            Assert.Equal(new byte[] { 9, 8, 7 }, gate.ParamValues);
            Assert.Equal("user=1", gate.UDataTableDescription);
            gate.MachineAlias = "Gate 2";
            gate.IP = "192.168.1.203";
            // After the update the old address no longer exists, and the new alias does.
            Assert.True(machines.Update(Filled(gate)));
            Assert.False(machines.ExistsIP("192.168.1.201"));
            Assert.True(machines.ExistsDevice("Gate 2"));
            Assert.Equal(2, machines.MachineCount(""));
            // The first row by descending ID is the machine added later, Door.
            Assert.Equal("Door", machines.GetList(1, "", "ID desc").Tables[0].Rows.Cast<DataRow>().Single()["MachineAlias"]);

            Assert.True(machines.Delete(id));
            Assert.False(machines.Exists(id));
            // Only Door remains.
            Assert.Single(machines.GetList("").Tables[0].Rows);
        }

        [Fact]
        public void Users_add_change_find_list_and_delete()
        {
            IUserInfo users = Dal<IUserInfo>();
            int id = AddUser("1001", "Ann");
            Assert.True(users.ExistsBadgenumber("1001"));
            Assert.True(users.ExistsCardNo("C1001"));

            UserInfo ann = users.GetModel(id);
            Assert.Equal("Ann", ann.Name);
            Assert.Equal(Day, ann.Birthday);
            Assert.Equal(new byte[] { 0xFF, 0xD8, 1, 2 }, ann.Photo);
            ann.Name = "Anna";
            Assert.True(users.Update(Filled(ann)));
            // UpdateFields returns the number of rows changed, here 1.
            Assert.Equal(1, users.UpdateFields("CardNo='888'", "USERID=" + id));

            DataRow row = users.GetList("USERINFO.Badgenumber='1001'").Tables[0].Rows[0];
            Assert.Equal("Anna", row["Name"]);
            Assert.Equal("888", row["CardNo"]);
            // The plain list leaves PHOTO empty; GetList with true is the form that carries the
            // image bytes.
            Assert.Equal(DBNull.Value, row["PHOTO"]);
            Assert.Equal(ann.Photo, (byte[])users.GetList("", true).Tables[0].Rows[0]["PHOTO"]);
            // Maps badge to user id.
            Assert.Equal(id, users.GetBadgenumber_UserIdDic("")["1001"]);

            Assert.True(users.Delete(id));
            Assert.False(users.Exists(id));
        }

        [Fact]
        public void Level_employees_add_list_and_delete_and_the_Access_join_sees_them()
        {
            IAccLevelsetEmp employees = Dal<IAccLevelsetEmp>();
            int bob = AddUser("2001", "Bob");
            Assert.Equal(1, employees.Add(new AccLevelsetEmp { acclevelset_id = 1, employee_id = bob }));
            // in bulk: the first 2001 rows in one batch on the shared connection, the rest through DbHelperSQL
            employees.Add(Enumerable.Range(10000, 2500).Select(i => new AccLevelsetEmp { acclevelset_id = 2, employee_id = i }).ToList());
            // One row for Bob plus 2500 bulk rows (ids 10000 to 12499 in level 2) gives 2501.
            Assert.Equal(2501, employees.GetList("").Tables[0].Rows.Count);
            // Maps each user to the list of level ids they belong to.
            Assert.Equal(new List<int> { 1 }, employees.GetUserLevelsetIdDic()[bob]);

            // The Access-side class reads the same file and joins level employees with USERINFO,
            // so it sees the row written over SQL Server together with Bob's name.
            DataRow joined = Dal<ILevelDataClass>().GetList().Tables[0].Select("employee_id=" + bob).Single();
            Assert.Equal("Bob", joined["Name"]);

            Assert.True(employees.DeleteEmployee(bob));
            Assert.True(employees.DeleteByAcclevelsetID(2));
            // Removing Bob's row and all of level 2 leaves the table empty.
            Assert.Equal(0, employees.GetList("").Tables[0].Rows.Count);
        }
    }
}
