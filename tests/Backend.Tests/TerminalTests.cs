/*
 * Exercises STDDevServer as MachinesManagerPlug registers it for SDKType.STDPullSDK, against the
 * in-process Terminal found by address. RegisteredServer loads the plug into a bare
 * ApplicationBase and takes the IDeviceServer it registered. Connected gives that server a
 * Machines record with a new address, connects, and returns the Terminal at that address, so tests
 * can act on the device side (swipe a card, press a finger, raise alarms) and read its tables
 * directly. Server calls answer 0 on success. Monitoring tests call STD_RaiseEvent after the
 * terminal actions and before checking the handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model.StdSDK;
using OBMEVAN.Devices.zkemkeeper;
using OBMEVAN.Framework;
using OBMEVAN.MachinesManager;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The standalone terminal through STDDevServer as MachinesManagerPlug(STDPullSDK) registers it, against the
    /// terminal stand-in (each test on its own address).
    /// </summary>
    public class TerminalTests
    {
        /// <summary>
        /// Last byte of each test's address, increased through Interlocked so each Connected call
        /// gets its own Terminal.
        /// </summary>
        private static int s_LastHost;

        private static STDDevServer RegisteredServer()
        {
            ApplicationBase app = new ApplicationBase();
            MachinesManagerPlug plug = new MachinesManagerPlug(SDKType.STDPullSDK);
            plug.Application = app;
            plug.Load();
            // IsType fails the test unless the service is an STDDevServer, and returns it cast.
            return Assert.IsType<STDDevServer>(app.GetService(typeof(IDeviceServer)));
        }

        private static STDDevServer Connected(out Terminal term, out Machines dev)
        {
            STDDevServer server = RegisteredServer();
            string ip = "10.77.0." + Interlocked.Increment(ref s_LastHost);
            // ID 7 comes back later as the DevID of real-time logs.
            dev = new Machines() { ID = 7, ConnectType = 1, IP = ip, Port = 4370, MachineNumber = 1, FpVersion = 10 };
            Assert.True(server.InitDevice(dev));
            Assert.Equal(0, server.Connect());
            // The same Terminal the server connected to; the address test shows it follows an
            // address change.
            term = Terminal.At(ip, 4370);
            return server;
        }

        private static UserInfo User(string pin, string card = "", int privilege = 0)
        {
            // Every user carries MorecardGroupId 5, which the dictionaries given to
            // STD_SetUserInfo and STD_SetUserGroup map to a device group.
            return new UserInfo() { UserId = int.Parse(pin), BadgeNumber = pin, Name = "U" + pin, CardNo = card, PassWord = "12", Privilege = privilege, MorecardGroupId = 5 };
        }

        [Fact]
        public void ConnectRebootShutdownAndOpenTheDoor()
        {
            Terminal term;
            Machines dev;
            STDDevServer server = Connected(out term, out dev);
            Assert.True(server.IsConnected);
            Assert.Same(dev, server.DevInfo);

            int state;
            Assert.Equal(0, server.STD_GetDoorState(out state));
            // The door reads 0 before opening and 1 after OpenDoor.
            Assert.Equal(0, state);
            Assert.Equal(0, server.OpenDoor(DoorType.DOOR_1, 5));
            Assert.Equal(0, server.STD_GetDoorState(out state));
            Assert.Equal(1, state);

            Assert.Equal(0, server.RebootDevice());
            // Rebooting drops the connection, but a later Connect succeeds.
            Assert.False(server.IsConnected);
            Assert.Equal(0, server.Connect());
            Assert.Equal(0, server.STD_ShutdownDevice());
            // After a shutdown, Connect answers with a negative code; Disconnect still answers 0.
            Assert.True(server.Connect() < 0);
            Assert.Equal(0, server.Disconnect());
        }

        [Fact]
        public void DeviceParametersOptionsTimeAndAddressGoToTheTerminalAndBack()
        {
            Terminal term;
            Machines dev;
            STDDevServer server = Connected(out term, out dev);
            // One user is written, so the usercount read back is 1.
            Assert.Equal(0, server.STD_SetUserInfo(new List<UserInfo>() { User("1001") }, null));
            Machines written = new Machines() { FpVersion = 10, FP1_1Threshold = 20, FP1_NThreshold = 50, Face1_1Threshold = 70, Only1_1Mode = 1, FreeType = 1, FreeTime = 30, DateFormat = 2, VoiceTipsOn = 0, VOLUME = 60, RS485On = 1 };
            Assert.Equal(0, server.STD_SetDeviceParam(written));

            Machines read = new Machines();
            // Success here is any non-negative value, not only 0.
            Assert.True(server.STD_GetDeviceParam(read) >= 0);
            Assert.Equal(10, read.FpVersion);
            Assert.Equal(20, read.FP1_1Threshold);
            Assert.Equal(50, read.FP1_NThreshold);
            Assert.Equal(70, read.Face1_1Threshold);
            Assert.Equal(1, read.Only1_1Mode);
            Assert.Equal(30, read.FreeTime);
            Assert.Equal((short)2, read.DateFormat);
            Assert.Equal(60, read.VOLUME);
            Assert.Equal(1, read.RS485On);
            Assert.Equal(1, read.usercount);
            Assert.Equal(dev.IP, read.IP);
            Assert.Equal(term.GetOption("~SerialNumber"), read.sn);

            string values;
            Assert.Equal(0, server.STD_SetSysOption("~FaceVThr", "66"));
            // Takes comma-separated names and returns their values joined in the same order.
            // VOLUME 60 comes from the parameter write above.
            Assert.Equal(0, server.GetOptionValue("~FaceVThr,VOLUME", out values));
            Assert.Equal("66,60", values);

            Assert.Equal(0, server.STD_SetDeviceTime(new DateTime(2021, 3, 4, 5, 6, 7)));
            // One minute of tolerance, since the terminal's clock runs on after it is set.
            Assert.InRange(term.Now, new DateTime(2021, 3, 4, 5, 6, 7), new DateTime(2021, 3, 4, 5, 7, 7));
            Assert.Equal(0, server.STD_SetSubnetMask("255.255.0.0"));
            Assert.Equal(0, server.STD_SetIpAddress("10.78.0.1"));
            // After the address change the same Terminal answers at the new address, and the mask
            // sits in its NetMask option.
            Assert.Same(term, Terminal.At("10.78.0.1", 4370));
            Assert.Equal("255.255.0.0", term.GetOption("NetMask"));
        }

        [Fact]
        public void DoorParametersAndWiegandFormatsRoundTrip()
        {
            Terminal term;
            Machines dev;
            STDDevServer server = Connected(out term, out dev);
            AccDoor door = new AccDoor() { door_sensor_status = 2, sensor_delay = 15, readerIOState = 1, lock_delay = 200, DoorSensorTimeout = 40, ERRTimes = 5, SRBOn = 1, GroupTZ1 = 2, opendoor_type = 4 };
            // The door write also fills group 1. Its array starts with GroupTZ1 (2) and ends with
            // opendoor_type (4), the same five-slot layout STD_SetGroup fills below.
            Assert.Equal(0, server.STD_SetDoorParam(door, 1));
            AccDoor read = new AccDoor();
            Assert.Equal(0, server.STD_GetDoorParam(read));
            Assert.Equal(new[] { 2, 15, 1, 200, 40, 5, 1 }, new[] { read.door_sensor_status, read.sensor_delay, read.readerIOState, read.lock_delay, read.DoorSensorTimeout, read.ERRTimes, read.SRBOn });
            Assert.Equal(new[] { 2, 0, 0, 1, 4 }, term.Groups[1]);

            STD_WiegandFmt fmt = new STD_WiegandFmt() { OutWiegandFmt = "34", InWiegandFmt = "26a", OutFailureId = 9, OutAreaCode = 3, OutPulseInterval = 900, OutPulseWidth = 90, OutContent = 1, InBitCount = 34, InPulseWidth = 80, InPulseInterval = 800, InContent = 1 };
            Assert.Equal(0, server.STD_SetWiegandFmt(fmt));
            STD_WiegandFmt back;
            Assert.Equal(0, server.STD_GetWiegandFmt(out back));
            // All eleven Wiegand fields come back as written.
            Assert.Equal(new object[] { "34", "26a", 9, 3, 900, 90, 1, 34, 80, 800, 1 },
                new object[] { back.OutWiegandFmt, back.InWiegandFmt, back.OutFailureId, back.OutAreaCode, back.OutPulseInterval, back.OutPulseWidth, back.OutContent, back.InBitCount, back.InPulseWidth, back.InPulseInterval, back.InContent });
        }

        [Fact]
        public void UsersAreWrittenReadGroupedAndDeleted()
        {
            Terminal term;
            Machines dev;
            STDDevServer server = Connected(out term, out dev);
            UserInfo admin = User("1002", "", 3);
            admin.Photo = new byte[] { 1, 2, 3 };
            // The dictionary maps MorecardGroupId 5 to device group 2, as term.FindUser confirms
            // below.
            Assert.Equal(0, server.STD_SetUserInfo(new List<UserInfo>() { User("1001", "4455"), admin }, new Dictionary<int, int>() { { 5, 2 } }));

            List<UserInfo> users;
            Assert.Equal(0, server.STD_GetAllUserInfo(out users));
            // Users come back in the order written; an empty card reads back as empty.
            Assert.Equal(new[] { "1001", "1002" }, users.Select(u => u.BadgeNumber));
            Assert.Equal("U1001", users[0].Name);
            Assert.Equal("4455", users[0].CardNo);
            Assert.Equal("", users[1].CardNo);
            Assert.Equal(3, users[1].Privilege);
            Assert.Equal(2, term.FindUser("1001").Group);

            // Remapping 5 to 3 moves user 1001 to group 3.
            Assert.Equal(0, server.STD_SetUserGroup(new List<UserInfo>() { User("1001") }, new Dictionary<int, int>() { { 5, 3 } }));
            Assert.Equal(0, server.STD_SetUserVerifyMode(new List<UserVerifyType>() { new UserVerifyType() { Pin = "1001", VerifyMode = 6 } }));
            Assert.Equal(0, server.SetUserAutorize(new List<ObjUserAuthorize>() { new ObjUserAuthorize() { Pin = "1001", TimeZone1 = 2, TimeZone2 = 3 } }));
            Assert.Equal(0, server.STD_UploadUserPhoto(new List<UserInfo>() { admin }));
            Terminal.User user = term.FindUser("1001");
            // Group 3, verify mode 6, then time zones 2, 3 and an unset third zone 0.
            Assert.Equal(new[] { 3, 6, 2, 3, 0 }, new[] { user.Group, user.VerifyMode }.Concat(user.TimeZones));
            Assert.Equal(admin.Photo, term.FindUser("1002").Photo);

            Assert.Equal(0, server.STD_ClearAdministrators());
            // Clearing administrators sets the privilege to 0 but keeps the user.
            Assert.Equal(0, term.FindUser("1002").Privilege);
            Assert.Equal(0, server.STD_DeleteUserInfo(new List<UserInfo>() { User("1001") }));
            Assert.Equal(0, server.STD_GetAllUserInfo(out users));
            Assert.Equal("1002", Assert.Single(users).BadgeNumber);
            Assert.Equal(0, server.STD_ClearUser());
            Assert.Equal(0, server.STD_GetAllUserInfo(out users));
            Assert.Empty(users);
        }

        [Fact]
        public void FingerprintsAndFacesAreWrittenReadDeletedAndCleared()
        {
            Terminal term;
            Machines dev;
            STDDevServer server = Connected(out term, out dev);
            Assert.Equal(0, server.STD_SetUserInfo(new List<UserInfo>() { User("1001"), User("1002") }, null));
            byte[] fp = { 10, 20, 30, 40 };
            Template duress = new Template() { Pin = "1001", FINGERID = 0x13, Flag = 3, TEMPLATE4 = fp };
            Assert.Equal(0, server.STD_SetUserFPTemplate(new List<Template>() { duress, new Template() { Pin = "1002", FINGERID = 0, Flag = 1, TEMPLATE4 = new byte[] { 1 } } }));

            Template read;
            // The finger argument 3 finds the template written with FINGERID 0x13 and Flag 3.
            Assert.Equal(0, server.STD_GetUserFpTemplate(1001, 3, out read));
            Assert.Equal(fp, read.TEMPLATE4);
            Assert.Equal(3, read.Flag);
            Assert.Equal("1001", read.Pin);
            List<Template> all;
            Assert.Equal(0, server.STD_GetAllUserTemplate(out all));
            Assert.Equal(2, all.Count);
            Assert.Equal(0, server.STD_DeleteUserFPTemplate(new List<Template>() { duress }));
            Assert.Equal(0, server.STD_GetUserFpTemplate(1001, 3, out read));
            // A missing template is not an error: the call answers 0 and read is null.
            Assert.Null(read);
            Assert.Equal(0, server.STD_ClearUserFPTemplate());
            Assert.Equal(0, server.STD_GetAllUserTemplate(out all));
            Assert.Empty(all);

            // 300 bytes, with the byte cast wrapping values 256 to 299 back to 0 to 43.
            byte[] face = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            Assert.Equal(0, server.STD_SetUserFaceTemplate(new List<FaceTemp>() { new FaceTemp() { Pin = "1002", FaceId = 50, Size = face.Length, Valid = 1, Template = face } }));
            List<FaceTemp> faces;
            Assert.Equal(0, server.STD_GetAllUserFaceTemplate(out faces));
            Assert.Equal("1002", Assert.Single(faces).Pin);
            Assert.Equal(face, faces[0].Template);
            Assert.Equal(50, faces[0].FaceId);
            // Deletes exactly the faces just read.
            Assert.Equal(0, server.STD_DeleteUserFaceTemplate(faces));
            Assert.Equal(0, server.STD_GetAllUserFaceTemplate(out faces));
            Assert.Empty(faces);
            Assert.Equal(0, server.STD_ClearUserFaceTemplate());
        }

        [Fact]
        public void TimeZonesGroupsUnlockGroupsAndHolidaysReachTheTerminal()
        {
            Terminal term;
            Machines dev;
            STDDevServer server = Connected(out term, out dev);
            // The terminal keys time zones by TimeZone1Id (2), not by the segment's id (1); each
            // is 56 digits.
            AccTimeseg seg = new AccTimeseg() { id = 1, TimeZone1Id = 2, monday_start1 = new DateTime(2000, 1, 1, 8, 0, 0), monday_end1 = new DateTime(2000, 1, 1, 17, 30, 0) };
            Assert.Equal(0, server.STD_SetTimeZone(new List<AccTimeseg>() { seg }));
            Assert.Equal(0, server.STD_SetGroup(new List<Group>() { new Group() { GroupNo = 2, TimeZoneId1 = 2, ValidOnHoliday = 1, VerifyMode = 3 } }));
            // Unlock group 3 holds groups 2 and 1; unused slots read 0.
            Assert.Equal(0, server.STD_SetUnlockGroup(new List<ObjMultimCard>() { new ObjMultimCard() { Index = "3", Group1 = "2", Group2 = "1" } }));
            // Stored as start month, start day, end month, end day, then HolidayTZ; the year is
            // dropped.
            Assert.Equal(0, server.STD_SetHoliday(new List<AccHolidays>() { new AccHolidays() { HolidayNo = 4, start_date = new DateTime(2021, 10, 1), end_date = new DateTime(2021, 10, 7), HolidayTZ = 2 } }));
            Assert.Equal(0, server.STD_SetOpenTimeZone(2));
            Assert.Equal(0, server.STD_SetCloseTimeZone(3));

            Assert.Equal(56, term.TimeZones[2].Length);
            Assert.Equal(new[] { 2, 0, 0, 1, 3 }, term.Groups[2]);
            Assert.Equal(new[] { 2, 1, 0, 0, 0 }, term.UnlockGroups[3]);
            Assert.Equal(new[] { 10, 1, 10, 7, 2 }, term.Holidays[4]);
            // The open and close time zones land in the ~DOTZ and ~DCTZ options.
            Assert.Equal(new[] { "2", "3" }, new[] { term.GetOption("~DOTZ"), term.GetOption("~DCTZ") });
        }

        [Fact]
        public void TheAttendanceLogIsReadAndCleared()
        {
            Terminal term;
            Machines dev;
            STDDevServer server = Connected(out term, out dev);
            Assert.Equal(0, server.STD_SetUserInfo(new List<UserInfo>() { User("1001", "4455") }, null));
            // The card belongs to user 1001, so the log names that pin.
            term.SwipeCard(4455);

            List<ObjTransAction> logs;
            Assert.Equal(0, server.STD_GetAllTransaction(out logs));
            ObjTransAction log = Assert.Single(logs);
            Assert.Equal("1001", log.Pin);
            Assert.Equal(VerifiedType.RF, log.Verified);
            Assert.Equal("1", log.DoorID);
            // After clearing, reading the log gives an empty list.
            Assert.Equal(0, server.STD_ClearGLog());
            Assert.Equal(0, server.STD_GetAllTransaction(out logs));
            Assert.Empty(logs);
        }

        [Fact]
        public void WhileMonitoringCardAlarmDoorAndVerifyEventsArriveAsRTEventAndSwippingCard()
        {
            Terminal term;
            Machines dev;
            STDDevServer server = Connected(out term, out dev);
            Assert.Equal(0, server.STD_SetUserInfo(new List<UserInfo>() { User("1001", "4455") }, null));
            List<ObjRTLogInfo> events = new List<ObjRTLogInfo>(), cards = new List<ObjRTLogInfo>();
            server.RTEvent += (m, log) => events.Add(log);
            server.SwippingCard += (m, log) => cards.Add(log);
            Assert.Equal(0, server.STD_StartMonitor());
            Assert.True(server.IsMonitoring);

            // Events queued: the known card, an unknown card, an alarm and a door event.
            term.SwipeCard(4455);
            term.SwipeCard(9999);
            term.Alarm(34, 1001);
            term.DoorEvent(5);
            Assert.Equal(0, server.STD_RaiseEvent());

            // Both swipes reach SwippingCard, including the unknown 9999.
            Assert.Equal(new[] { "4455", "9999" }, cards.Select(c => c.CardNo));
            // A known card gives NORMAL_OPEN and an unknown one NUMBER_OR_FP. DoorEvent(5) becomes
            // DOOR_OPEN_1 plus 4, so door event numbers count from 1.
            Assert.Equal(new[] { EventType.NORMAL_OPEN, EventType.NUMBER_OR_FP, EventType.ALARM_DES, (EventType)((int)EventType.DOOR_OPEN_1 + 4) }, events.Select(e => e.EType).ToArray());
            // The alarm's second argument becomes the event's pin.
            Assert.Equal("1001", events[2].Pin);

            Assert.Equal(0, server.STD_StopMonitor());
            // Stopping the monitor also disconnects and sends NO_CONNECTION as the last event.
            Assert.False(server.IsConnected);
            Assert.Equal(EventType.NO_CONNECTION, events.Last().EType);
        }

        [Fact]
        public void EnrolmentStoresThePressedFingerAndCancelStopsIt()
        {
            Terminal term;
            Machines dev;
            STDDevServer server = Connected(out term, out dev);
            Assert.Equal(0, server.STD_SetUserInfo(new List<UserInfo>() { User("1001") }, null));
            List<string> enrolled = new List<string>();
            // Records pin, finger, result and template length. The press below yields
            // "1001/6/0/3": result 0 and the three pressed bytes.
            server.OnEnrollFinger += (pin, finger, result, length) => enrolled.Add(pin + "/" + finger + "/" + result + "/" + length);
            Assert.Equal(0, server.STD_StartMonitor());

            Assert.Equal(0, server.STD_StartEnroll("1001", 6));
            // PressFinger returns true when a running enrolment takes the finger.
            Assert.True(term.PressFinger(new byte[] { 7, 7, 7 }));
            server.STD_RaiseEvent();
            Assert.Equal(new[] { "1001/6/0/3" }, enrolled);
            Template read;
            Assert.Equal(0, server.STD_GetUserFpTemplate(1001, 6, out read));
            Assert.Equal(new byte[] { 7, 7, 7 }, read.TEMPLATE4);

            Assert.Equal(0, server.STD_StartEnroll("1001", 7));
            // After the cancel, a later press stores nothing, so finger 7 reads back null.
            Assert.Equal(0, server.STD_CancelOperation());
            term.PressFinger(new byte[] { 8 });
            Assert.Equal(0, server.STD_GetUserFpTemplate(1001, 7, out read));
            Assert.Null(read);
        }

        [Fact]
        public void InitialisingTheDeviceDataClearsItAndWritesTheDefaultZoneGroupAndCombination()
        {
            Terminal term;
            Machines dev;
            STDDevServer server = Connected(out term, out dev);
            Assert.Equal(0, server.STD_SetUserInfo(new List<UserInfo>() { User("1001") }, null));
            string file = Path.Combine(TestDirs.New(), "fw.bin");
            File.WriteAllBytes(file, new byte[] { 1, 2 });
            Assert.Equal(0, server.STD_SendFile(file));
            // The terminal keeps sent files under their file name alone.
            Assert.Equal(new byte[] { 1, 2 }, term.Files["fw.bin"]);

            // Initialising removes the users and writes defaults: time zone 1 is "00002359" for
            // each of the seven days, group 1 uses that zone, and unlock group 1 holds group 1.
            Assert.Equal(0, server.STD_InitializeDeviceData());
            List<UserInfo> users;
            server.STD_GetAllUserInfo(out users);
            Assert.Empty(users);
            Assert.Equal("00002359000023590000235900002359000023590000235900002359", term.TimeZones[1]);
            Assert.Equal(new[] { 1, 0, 0, 1, 0 }, term.Groups[1]);
            Assert.Equal(new[] { 1, 0, 0, 0, 0 }, term.UnlockGroups[1]);
        }

        [Fact]
        public void EveryStandaloneCallAnswersErrNotInitializedBeforeInitDevice()
        {
            STDDevServer server = RegisteredServer();
            List<UserInfo> users;
            int state;
            // Without InitDevice, each call answers -999 and DevInfo stays null.
            Assert.Equal(-999, server.Connect());
            Assert.Equal(-999, server.STD_GetAllUserInfo(out users));
            Assert.Equal(-999, server.STD_GetDoorState(out state));
            Assert.Equal(-999, server.STD_SetTimeZone(new List<AccTimeseg>()));
            Assert.Equal(-999, server.STD_InitializeDeviceData());
            Assert.False(server.IsConnected);
            Assert.Null(server.DevInfo);
        }

        [Fact]
        public void TimeZoneStringsAre56DigitsFromSundayToSaturdayKeyedByTheSegmentsIds()
        {
            Terminal term;
            Machines dev;
            STDDevServer server = Connected(out term, out dev);
            DateTime day = new DateTime(2000, 1, 1);
            // Slot-1 fields go to TimeZone1Id 5, slot-2 fields to TimeZone2Id 6, and the holiday
            // fields to TimeZoneHolidayId 7. Sunday comes first: an unset start with an 18:00 end
            // gives "00001800".
            AccTimeseg seg = new AccTimeseg()
            {
                TimeZone1Id = 5, sunday_end1 = day.AddHours(18), monday_start1 = day.AddHours(8), monday_end1 = day.AddHours(17.5),
                saturday_start1 = day.AddHours(9), // no end: a negative span, a closed day
                TimeZone2Id = 6, tuesday_start2 = day.AddHours(20), tuesday_end2 = day.AddHours(23),
                TimeZoneHolidayId = 7, holidaytype1_start1 = day.AddHours(9), holidaytype1_end1 = day.AddHours(12)
            };
            // This segment shares id 5, yet TimeZones[5] keeps the first segment's string, and its
            // zero ids add no entries, so three zones exist.
            AccTimeseg sameIds = new AccTimeseg() { TimeZone1Id = 5, monday_start1 = day, monday_end1 = day.AddHours(1) };
            Assert.Equal(0, server.STD_SetTimeZone(new List<AccTimeseg>() { seg, sameIds }));

            string closed = "00000000";
            Assert.Equal("00001800" + "08001730" + closed + closed + closed + closed + closed, term.TimeZones[5]);
            Assert.Equal(closed + closed + "20002300" + closed + closed + closed + closed, term.TimeZones[6]);
            // The holiday zone repeats its single range for all seven days.
            Assert.Equal(string.Concat(Enumerable.Repeat("09001200", 7)), term.TimeZones[7]);
            Assert.Equal(3, term.TimeZones.Count);
        }

        [Fact]
        public void AnAttendanceEventBecomesAnRTLogWithTheDevicesIdStateAndVerifyType()
        {
            Terminal term;
            Machines dev;
            STDDevServer server = Connected(out term, out dev);
            Assert.Equal(0, server.STD_SetUserInfo(new List<UserInfo>() { User("1001", "4455") }, null));
            Assert.Equal(0, server.STD_SetUserFPTemplate(new List<Template>() { new Template() { Pin = "1001", FINGERID = 1, Flag = 1, TEMPLATE4 = new byte[] { 5, 5 } } }));
            List<ObjRTLogInfo> events = new List<ObjRTLogInfo>();
            // The sender is the same Machines object passed to InitDevice.
            server.RTEvent += (m, log) => { Assert.Same(dev, m); events.Add(log); };
            server.STD_StartMonitor();

            // Starts one second early to allow for the clock's granularity.
            DateTime before = term.Now.AddSeconds(-1);
            term.PressFinger(new byte[] { 5, 5 });
            server.STD_RaiseEvent();

            ObjRTLogInfo log1 = Assert.Single(events);
            Assert.Equal(EventType.NORMAL_OPEN, log1.EType);
            // Pin, verify type, in/out status and door all arrive as strings; DevID is the
            // Machines ID 7.
            Assert.Equal(new[] { "1001", "1", "10", "1" }, new[] { log1.Pin, log1.VerifyType, log1.InOutStatus, log1.DoorID });
            Assert.Equal(7, log1.DevID);
            Assert.InRange(log1.Date, before, term.Now);
        }

        [Fact]
        public void EventsWithoutAnRTEventSubscriberStillReachSwippingCard()
        {
            Terminal term;
            Machines dev;
            STDDevServer server = Connected(out term, out dev);
            List<string> cards = new List<string>();
            // Only SwippingCard is subscribed; with no RTEvent handler, the swipe of card 123,
            // which no user holds, is still delivered.
            server.SwippingCard += (m, log) => cards.Add(log.CardNo);
            server.STD_StartMonitor();

            term.SwipeCard(123);
            Assert.Equal(0, server.STD_RaiseEvent());
            Assert.Equal(new[] { "123" }, cards);
        }
    }
}
