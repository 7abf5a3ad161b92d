/*
 * Drives the panel-facing services end to end. Each test instance builds its own application over
 * a fresh temporary folder and resolves its services from it. The constructor leaves a device
 * server initialised and connected before any fact runs. The table services share one helper that
 * adds rows, compares listed and counted keys, then deletes the first row and finally all of them.
 * The static panel counter is the only state shared between instances, and it gives each test a
 * distinct panel address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBMEVAN.Access;
using OBMEVAN.Data.BLL.PullSDK;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Framework;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The access-control panel's jobs, through the services MachinesManagerPlug registers in
    /// the start's application, against the panel stand-in (libplcommpro.so), each on a panel of its own.
    /// </summary>
    [Collection("Database")]
    public class PanelTests
    {
        /// <summary>
        /// Shared by every instance of the class; it is only changed through Interlocked, so tests
        /// constructed in parallel still receive distinct numbers.
        /// </summary>
        private static int s_panel;
        private readonly IApplication m_app;
        private readonly IDeviceServer m_dev;

        public PanelTests()
        {
            // A new folder per test means data written by one test's services is not read by
            // another's.
            m_app = Program.CreateApplication(TestDirs.New());
            m_dev = Service<IDeviceServer>();
            // InitDevice must precede Connect; zero from Connect is success, the same code the
            // other calls return when they succeed.
            Assert.True(m_dev.InitDevice(Machine()));
            Assert.Equal(0, m_dev.Connect());
        }

        /// <summary>
        /// A panel at an address no other test uses.
        /// </summary>
        private static Machines Machine()
        {
            int n = System.Threading.Interlocked.Increment(ref s_panel);
            return new Machines { ID = n, ConnectType = 1, IP = "10.7." + (n / 200) + "." + (n % 200 + 1), Port = 4370, CommPassword = "" };
        }

        private T Service<T>()
        {
            return (T)m_app.GetService(typeof(T));
        }

        /// <summary>
        /// Writes the rows, lists and counts them, deletes one, then all.
        /// </summary>
        private static void RoundTrip<T>(IDALBase<T> dal, List<T> rows, Func<T, string> key)
        {
            int ret = 0;
            // Any non-negative result counts as success; the exact value returned by Add is not
            // checked.
            Assert.True(dal.Add(rows) >= 0);
            Assert.Equal(rows.Count, dal.GetAllCount());
            // Keys are compared sorted, so the order in which the panel lists rows does not
            // matter; the key function joins the fields that must survive the write.
            Assert.Equal(rows.Select(key).OrderBy(k => k), dal.GetList(ref ret).Select(key).OrderBy(k => k));
            // GetList also reports through ret how many rows it read.
            Assert.Equal(rows.Count, ret);
            // Needs at least one row; deleting by the first row's own fields must leave exactly
            // the others, which the next listing checks.
            Assert.True(dal.Delete(rows[0]) >= 0);
            Assert.Equal(rows.Skip(1).Select(key).OrderBy(k => k), dal.GetList(ref ret).Select(key).OrderBy(k => k));
            // Delete with no argument clears the table, confirmed by a count of zero.
            Assert.True(dal.Delete() >= 0);
            Assert.Equal(0, dal.GetAllCount());
        }

        [Fact]
        public void ThePlugInsDeviceServerConnectsAndReadsAndSetsParameters()
        {
            // The resolved server must be the plug-in's own DevServer, not another registration of
            // the interface.
            Assert.IsType<OBMEVAN.MachinesManager.DevServer>(m_dev);
            Assert.True(m_dev.IsConnected);
            IDeviceParam param = Service<IDeviceParam>();
            Dictionary<string, string> values;
            // Names are passed as one comma-separated string and come back in a dictionary keyed
            // by name.
            Assert.Equal(0, param.Get("LockCount,IPAddress", out values));
            Assert.Equal("4", values["LockCount"]);
            Assert.Equal(m_dev.DevInfo.IP, values["IPAddress"]);

            Assert.Equal(0, param.Set(new Dictionary<string, string> { { "ComPwd", "123" }, { "Door1Drivertime", "9" } }));
            Assert.Equal(0, param.Get("Door1Drivertime", out values));
            Assert.Equal("9", values["Door1Drivertime"]);
            m_dev.Disconnect();
            // Setting ComPwd above changed the panel's password, so reconnecting with the old one
            // returns -6 until DevInfo.CommPassword matches.
            Assert.Equal(-6, m_dev.Connect());
            m_dev.DevInfo.CommPassword = "123";
            Assert.Equal(0, m_dev.Connect());
        }

        [Fact]
        public void UsersAndTheirDoorAuthorisations()
        {
            // Bob's unset fields join as empty strings, so his key is just Pin, Name and
            // Privilege.
            RoundTrip(Service<IUser>(), new List<ObjUser>
            {
                new ObjUser { Pin = "1", Name = "Ann", CardNo = "123456", Password = "9", Group = "1", StartTime = "20240101", EndTime = "20241231", Privilege = 0 },
                new ObjUser { Pin = "2", Name = "Bob", Privilege = 14 },
            }, u => u.Pin + u.Name + u.CardNo + u.Privilege);
            RoundTrip(Service<IUserAuthorize>(), new List<ObjUserAuthorize>
            {
                new ObjUserAuthorize { Pin = "1", AuthorizeDoorId = "1", AuthorizeTimezoneId = "1" },
                new ObjUserAuthorize { Pin = "2", AuthorizeDoorId = "15", AuthorizeTimezoneId = "2" },
            }, a => a.Pin + "/" + a.AuthorizeDoorId + "/" + a.AuthorizeTimezoneId);

            // a list with no Pins deletes nothing, where an empty filter would clear the table
            IUserAuthorize authorisations = Service<IUserAuthorize>();
            // One row is added first, so a count of 1 afterwards shows the key-less delete removed
            // nothing; the table is then cleared.
            authorisations.Add(new ObjUserAuthorize { Pin = "1", AuthorizeDoorId = "1", AuthorizeTimezoneId = "1" });
            Assert.Equal(0, authorisations.Delete(new List<ObjUserAuthorize> { new ObjUserAuthorize { AuthorizeDoorId = "1" } }));
            Assert.Equal(1, authorisations.GetAllCount());
            authorisations.Delete();
        }

        [Fact]
        public void TimeZonesHolidaysFirstAndMultiCardAndLinkage()
        {
            // Each row sets different fields, and the key takes one field from each, so a field
            // lost in either row would change the comparison.
            RoundTrip(Service<ITimeZone>(), new List<ObjTimeZone>
            {
                new ObjTimeZone { TimezoneId = "1", MonTime1 = "8000000", SunTime3 = "0", Hol3Time3 = "235959" },
                new ObjTimeZone { TimezoneId = "2", FriTime2 = "1200000" },
            }, t => t.TimezoneId + t.MonTime1 + t.FriTime2 + t.Hol3Time3);
            RoundTrip(Service<IHoliday>(), new List<ObjHoliday>
            {
                new ObjHoliday { Holiday = "20240101", HolidayType = HolidayType.Type2, Loop = (LoopType)1 },
                new ObjHoliday { Holiday = "20240501", HolidayType = HolidayType.Type3 },
            }, h => h.Holiday + h.HolidayType + h.Loop);
            RoundTrip(Service<IFirstCard>(), new List<ObjFirstCard>
            {
                new ObjFirstCard { DoorID = "1", Pin = "1", TimezoneID = "1" },
                new ObjFirstCard { DoorID = "2", Pin = "1", TimezoneID = "2" },
            }, f => f.DoorID + "/" + f.Pin + "/" + f.TimezoneID);
            RoundTrip(Service<IMultimCard>(), new List<ObjMultimCard>
            {
                new ObjMultimCard { Index = "1", DoorId = "1", Group1 = "1", Group2 = "2" },
                new ObjMultimCard { Index = "2", DoorId = "3", Group1 = "3" },
            }, m => m.Index + "/" + m.DoorId + "/" + m.Group1 + m.Group2);
            RoundTrip(Service<IInOutFun>(), new List<ObjInOutFun>
            {
                new ObjInOutFun { Index = "1", EventType = EventType.FORCE_OPEN, InAddr = (InAddrType)1, OutType = (OutType)1, OutAddr = (OutAddrType)1, OutTime = "10", Reserved = "0" },
                new ObjInOutFun { Index = "2", EventType = EventType.ALARM, OutTime = "255", Reserved = "0" },
            }, f => f.Index + f.EventType + f.OutTime);

            // a list with no Index deletes nothing, where an empty filter would clear the table
            IInOutFun linkage = Service<IInOutFun>();
            linkage.Add(new ObjInOutFun { Index = "1", EventType = EventType.ALARM, OutTime = "255", Reserved = "0" });
            // The row passed to Delete has every field unset.
            Assert.Equal(0, linkage.Delete(new List<ObjInOutFun> { new ObjInOutFun() }));
            Assert.Equal(1, linkage.GetAllCount());
        }

        [Fact]
        public void FingerprintFingerVeinAndBioTemplates()
        {
            // A 600-byte payload of values cycling from 0 to 255, Base64-encoded; every template
            // row carries it, so the key comparison also checks the payload comes back intact.
            string tmp = Convert.ToBase64String(Enumerable.Range(0, 600).Select(i => (byte)i).ToArray());
            RoundTrip(Service<ITemplateV10>(), new List<ObjTemplateV10>
            {
                new ObjTemplateV10 { Pin = "1", FingerID = FingerType.Type6, Valid = ValidType.ThreatData, Size = 600, Template = tmp },
                new ObjTemplateV10 { Pin = "1", FingerID = FingerType.Type7, Valid = ValidType.EnrollData, Size = 600, Template = tmp },
            }, t => t.Pin + t.FingerID + t.Valid + t.Template);
            // a list with no Pin deletes nothing, where an empty filter would clear the table
            ITemplateV10 fingers = Service<ITemplateV10>();
            // After RoundTrip emptied the table, this single row makes the following count prove
            // that the key-less delete removed nothing.
            fingers.Add(new ObjTemplateV10 { Pin = "1", FingerID = FingerType.Type6, Valid = ValidType.EnrollData, Size = 600, Template = tmp });
            Assert.Equal(0, fingers.Delete(new List<ObjTemplateV10> { new ObjTemplateV10 { FingerID = FingerType.Type6 } }));
            Assert.Equal(1, fingers.GetAllCount());
            // The two rows differ only in Fv_ID_Index, so both must be kept as separate records.
            RoundTrip(Service<IFVTemplate>(), new List<ObjFVTemplate>
            {
                new ObjFVTemplate { Pin2 = "1", UserCode = "1", FingerID = 2, Fv_ID_Index = 0, Size = 600, Fv = tmp },
                new ObjFVTemplate { Pin2 = "1", UserCode = "1", FingerID = 2, Fv_ID_Index = 1, Size = 600, Fv = tmp },
            }, f => f.Pin2 + f.FingerID + f.Fv_ID_Index + f.Fv);

            // The bio-template logic is constructed directly over the application rather than
            // resolved as a service.
            BioTemplateBll bll = new BioTemplateBll(m_app);
            List<ObjBioTemplate> bio = new List<ObjBioTemplate>
            {
                new ObjBioTemplate { Pin = "1", Type = (int)BioTemplateType.FingerPrint, No = 6, ValidFlag = 1, MajorVer = 10, Tmp = tmp },
                new ObjBioTemplate { Pin = "1", Type = (int)BioTemplateType.Face, No = 0, ValidFlag = 1, Tmp = tmp },
                new ObjBioTemplate { Pin = "2", Type = (int)BioTemplateType.Face, No = 0, ValidFlag = 1, Tmp = tmp },
            };
            int ret = 0;
            Assert.Equal(0, bll.Add(bio));
            // Filtering by type alone returns both faces, for Pins 1 and 2, and leaves out the
            // fingerprint row.
            Assert.Equal(new[] { "1", "2" }, bll.GetList("", "", BioTemplateType.Face, ref ret).Select(b => b.Pin).OrderBy(p => p));
            // Single fails unless exactly one fingerprint row matches Pin 1; its No must still be
            // 6.
            Assert.Equal(6, bll.GetList("Pin=1", "", BioTemplateType.FingerPrint, ref ret).Single().No);
            Assert.Equal(0, bll.Delete(bio[1]));
            // Deleting Pin 1's face leaves two of the three rows.
            Assert.Equal(2, bll.GetAllCount());
        }

        [Fact]
        public void FaceTemplatesOverAReplyOfSeveralSlices()
        {
            // 30 faces of 2576 bytes make a reply of about 104 KB: BaseServer reads it in two slices,
            // the second holding the last face alone
            IDALBase<ObjFaceTemp> faces = Service<IFaceTemp>();
            // Byte i is i*7 truncated to a byte, so the payload is not a simple repeating count.
            string face = Convert.ToBase64String(Enumerable.Range(0, 2576).Select(i => (byte)(i * 7)).ToArray());
            // FaceID is i % 12, so Pin 3 and Pin 15 both have FaceID 3; the 30th face is added
            // separately through the single-row overload.
            List<ObjFaceTemp> list = Enumerable.Range(1, 29).Select(i => new ObjFaceTemp
            {
                Pin = i.ToString(), FaceID = i % 12, Size = 2576, Valid = 1, Face = face
            }).ToList();
            Assert.True(faces.Add(list) >= 0);
            Assert.True(faces.Add(new ObjFaceTemp { Pin = "30", FaceID = 0, Size = 2576, Valid = 1, Face = face }) >= 0);
            int ret = 0;
            List<ObjFaceTemp> read = faces.GetList(ref ret);
            Assert.Equal(30, ret);
            Assert.Equal(Enumerable.Range(1, 30).Select(i => i.ToString()).OrderBy(p => p), read.Select(f => f.Pin).OrderBy(p => p));
            // Every face read back must equal the payload, so joining the slices corrupts no
            // record.
            Assert.All(read, f => Assert.Equal(face, f.Face));
            // Tab-separated keys on one line must all match: only Pin 3 has both Pin 3 and FaceID
            // 3, giving 1.
            Assert.Equal(1, faces.GetAllCount("Pin=3\tFaceID=3", ""));
            // FaceID 1 is held by Pins 1, 13 and 25, yet without a Pin nothing is deleted and all
            // 30 faces remain.
            Assert.Equal(0, faces.Delete(new List<ObjFaceTemp> { new ObjFaceTemp { FaceID = 1 } }));
            Assert.Equal(30, faces.GetAllCount());
        }

        [Fact]
        public void TheAccessLogIsReadFilteredAndDeletedByAList()
        {
            ITransAction log = Service<ITransAction>();
            // Pin is i % 3 and DoorID is i % 2 + 1, so i=1 gives Pin 1 on door 2 and i=2 gives Pin
            // 2 on door 1; these two rows, cards 771 and 772, are the only ones matching the
            // filter below.
            List<ObjTransAction> rows = Enumerable.Range(1, 6).Select(i => new ObjTransAction
            {
                Pin = (i % 3).ToString(), Cardno = "77" + i, DoorID = (i % 2 + 1).ToString(), EventType = EventType.NORMAL_OPEN,
                InOutState = "0", Time_second = (600000000 + i).ToString(), Verified = VerifiedType.RF
            }).ToList();
            Assert.Equal(0, log.Add(rows));
            int ret = 0;
            // several keys in one line must all match; lines are alternatives
            List<ObjTransAction> door2 = log.GetList("Pin=1\tDoorID=2\r\nPin=2\tDoorID=1", "", ref ret);
            Assert.Equal(new[] { "771", "772" }, door2.Select(t => t.Cardno).OrderBy(c => c));
            Assert.All(door2, t => Assert.Equal(VerifiedType.RF, t.Verified));

            // Passing the rows just read deletes exactly those two, leaving four.
            Assert.Equal(0, log.Delete(door2));
            Assert.Equal(4, log.GetAllCount());
            // A read that matches nothing yields null rather than an empty list, and ret is 0.
            Assert.Null(log.GetList("Cardno=771", "", ref ret));
            Assert.Equal(0, ret);
        }

        [Fact]
        public void DoorControlRaisesRealTimeEvents()
        {
            List<ObjRTLogInfo> raised = new List<ObjRTLogInfo>();
            DeviceRTEventHandler handler = (sender, log) => raised.Add(log);
            m_dev.RTEvent += handler;
            // Monitoring is already on after the constructor's Connect, so the door commands below
            // raise events without a separate start call.
            Assert.True(m_dev.IsMonitoring);

            Assert.Equal(0, m_dev.OpenDoor(DoorType.DOOR_2, 5));
            Assert.Equal(0, m_dev.CloseDoor(DoorType.DOOR_2));
            Assert.Equal(0, m_dev.NormalOpenDoor(DoorType.DOOR_1, true));
            Assert.Equal(0, m_dev.CancelAlarm());
            int ret = 0;
            List<ObjRTLogInfo> logs = m_dev.GetRTLogs(ref ret);
            Assert.Equal(4, ret);
            // Door 2 events are the door 1 values plus one; the alarm cancel is logged as door
            // "0", and normal-open on door 1 logs DOOR_OPEN_1.
            Assert.Equal(new[] { EventType.DOOR_OPEN_1 + 1, EventType.DOOR_CLOSE_1 + 1, EventType.DOOR_OPEN_1, EventType.ALARM }, logs.Select(l => l.EType).ToArray());
            Assert.Equal(new[] { "2", "2", "1", "0" }, logs.Select(l => l.DoorID).ToArray());
            // The handler must have received the same logs, in the same order, that GetRTLogs
            // returned.
            Assert.Equal(logs, raised);
            Assert.Equal(m_dev.DevInfo.ID, raised[0].DevID);
            Assert.True((DateTime.Now - raised[0].Date).TotalMinutes < 5);

            // A second read returns nothing, so each read consumes the logs it returns.
            m_dev.GetRTLogs(ref ret);
            Assert.Equal(0, ret);
            m_dev.RTEvent -= handler;
        }

        [Fact]
        public void ErrorCodesOfThePanelReachTheCaller()
        {
            int ret = 0;
            // An unknown field name in the filter gives a null list, with the panel's -3 passed
            // back through ret.
            Assert.Null(Service<IUser>().GetList("Nickname=Ann", "", ref ret));
            Assert.Equal(-3, ret);
            // Door number 9 is rejected with -7.
            Assert.Equal(-7, m_dev.OpenDoor((DoorType)9, 5));
            Dictionary<string, string> values;
            Assert.Equal(-3, Service<IDeviceParam>().Get("NoSuchParam", out values));
            m_dev.Disconnect();
            // Once disconnected, the count call returns -999 instead of reaching the panel.
            Assert.Equal(-999, Service<IUser>().GetAllCount());
        }
    }
}
