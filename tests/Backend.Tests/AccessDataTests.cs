/*
 * Each test checks one group of data jobs against a new application and a new database. The
 * repository for each interface comes from the application's service lookup. Most tests add rows,
 * read them back with GetModel, update or search them, and then delete them, checking that linked
 * rows go too. Some joins need a USERINFO person, and Access has no repository for that table, so
 * those rows go in through DbHelperOleDb directly. GetMaxId() is read just before an Add to get
 * the new row's id, or as GetMaxId() - 1 just after it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Access;
using OBMEVAN.Data.BLL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The Access data layer's jobs, each through the service OleDalPlug registers in the
    /// start's application, on a fresh database in a folder of its own.
    /// </summary>
    [Collection("Database")]
    public class AccessDataTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for every test method, so each test starts
        /// from its own TestDirs.New() folder and a database with no rows yet.
        /// </summary>
        private readonly IApplication m_app = Program.CreateApplication(TestDirs.New());

        /// <summary>
        /// Returns whatever the application registered for T, cast to T. Every repository used
        /// below is reached only through this method.
        /// </summary>
        private T Dal<T>()
        {
            return (T)m_app.GetService(typeof(T));
        }

        /// <summary>
        /// Counts the rows of the first table. GetList results are checked this way, and
        /// GetList("") means no filter, so the count covers the whole table.
        /// </summary>
        private static int Rows(DataSet ds)
        {
            return ds.Tables[0].Rows.Count;
        }

        /// <summary>
        /// A person the listings join to (USERINFO has no DAL on the Access side).
        /// </summary>
        private static void AddPerson(int userId, int moreCardGroupId)
        {
            // Badgenumber is the user id as text, the name is always 'Ann' and the department is
            // always 1. A moreCardGroupId of 0 leaves the person outside any multi-card group.
            DbHelperOleDb.ExecuteSql("insert into USERINFO(USERID, Badgenumber, Name, DEFAULTDEPTID, morecard_group_id) values ("
                + userId + ", '" + userId + "', 'Ann', 1, " + moreCardGroupId + ")");
        }

        /// <summary>
        /// A fixed time with no fractional seconds, so the values read back compare exactly equal.
        /// For example, Day.AddHours(9) is 6 May, 17:30.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 5, 6, 8, 30, 0);

        [Fact]
        public void Doors_readers_and_auxiliaries()
        {
            IAccDoor doors = Dal<IAccDoor>();
            // Read before Add, this is the id the door gets, so GetModel(id) below finds it.
            int id = doors.GetMaxId();
            Assert.Equal(1, doors.Add(new AccDoor { door_name = "Front", device_id = 3, door_no = 1, back_lock = true, force_pwd = "1234", create_time = Day }));
            AccDoor door = doors.GetModel(id);
            Assert.Equal("Front", door.door_name);
            Assert.True(door.back_lock);
            Assert.Equal("1234", door.force_pwd);
            door.door_name = "Back";
            Assert.True(doors.Update(door));
            // Exists looks the door up by name, so it finds the name the Update just stored.
            Assert.True(doors.Exists("Back"));

            IAccReader readers = Dal<IAccReader>();
            readers.Add(new AccReader { DoorId = id, ReaderNo = 1, ReaderName = "In", ReaderState = (AccReader.AccReaderState)1 });
            // After an Add, GetMaxId() - 1 is the id of the row just added.
            AccReader reader = readers.GetModel(readers.GetMaxId() - 1);
            Assert.Equal("In", reader.ReaderName);
            Assert.Equal(1, (int)reader.ReaderState);

            IAccAuxiliary auxiliaries = Dal<IAccAuxiliary>();
            auxiliaries.Add(new AccAuxiliary { DeviceId = 3, AuxNo = 2, AuxName = "Siren", PrinterNumber = "A2" });
            Assert.Equal("Siren", auxiliaries.GetModel(auxiliaries.GetMaxId() - 1).AuxName);
            // The device ids go in as a string list, here the single id "3".
            Assert.True(auxiliaries.DeleteByMachineIdList("3"));
            Assert.Equal(0, Rows(auxiliaries.GetList("")));

            // deleting the door deletes its readers
            Assert.True(doors.Delete(id));
            // GetModel gives null for an id that has no row.
            Assert.Null(doors.GetModel(id));
            Assert.Equal(0, Rows(readers.GetList("")));
        }

        [Fact]
        public void Time_segments_and_holidays()
        {
            IAccTimeseg segments = Dal<IAccTimeseg>();
            int id = segments.GetMaxId();
            // Only Monday's first span is set, from 08:30 to 17:30.
            segments.Add(new AccTimeseg { timeseg_name = "Office", monday_start1 = Day, monday_end1 = Day.AddHours(9), TimeZone1Id = 2 });
            AccTimeseg segment = segments.GetModel(id);
            Assert.Equal(Day.AddHours(9), segment.monday_end1);
            // A day that was never set comes back null, not as a default date.
            Assert.Null(segment.sunday_start1);
            // Searching by name returns the segment's id.
            Assert.Equal(id, segments.Search("Office"));
            // Nothing refers to the new segment, so it is not in use.
            Assert.False(segments.IsUsing(id));
            segment.timeseg_name = "Shop";
            Assert.True(segments.Update(segment));
            Assert.True(segments.Exists("Shop"));

            IAccHolidays holidays = Dal<IAccHolidays>();
            int hid = holidays.GetMaxId();
            holidays.Add(new AccHolidays { holiday_name = "May Day", start_date = Day, end_date = Day.AddDays(2), holiday_type = 1 });
            AccHolidays holiday = holidays.GetModel(hid);
            Assert.Equal(Day.AddDays(2), holiday.end_date);
            // Unlike the segment search, the holiday search takes a where clause rather than a
            // bare name.
            Assert.Equal(hid, holidays.Search("holiday_name='May Day'"));
            Assert.True(holidays.Delete(hid));
            Assert.True(segments.Delete(id));
            // The overload that takes an int checks by id, not by name.
            Assert.False(segments.Exists(id));
        }

        [Fact]
        public void Antipassback_interlock_and_linkage_of_a_device()
        {
            IAccAntiback antibacks = Dal<IAccAntiback>();
            antibacks.Add(new AccAntiback { device_id = 4, one_mode = true, AntibackType = 2 });
            AccAntiback antiback = antibacks.GetModel(antibacks.GetMaxId() - 1);
            Assert.True(antiback.one_mode);
            // two_mode was never set, so it reads back as false.
            Assert.False(antiback.two_mode);

            IAccInterlock interlocks = Dal<IAccInterlock>();
            interlocks.Add(new AccInterlock { device_id = 4, two_mode = true, InterlockType = 1 });
            Assert.True(interlocks.GetModel(interlocks.GetMaxId() - 1).two_mode);

            IAccLinkAgeIo linkages = Dal<IAccLinkAgeIo>();
            linkages.Add(new AccLinkAgeIo { linkage_name = "Fire", device_id = 4, in_address = 1, out_address = 2, delay_time = 10 });
            AccLinkAgeIo linkage = linkages.GetModel(linkages.GetMaxId() - 1);
            Assert.Equal(10, linkage.delay_time);
            Assert.True(linkages.Exists("Fire"));
            linkage.status = 2;
            Assert.True(linkages.Update(linkage));
            // Re-reading by id shows that Update wrote the new status.
            Assert.Equal(2, linkages.GetModel(linkage.id).status);

            // All three deletions use device 4, so the three tables end up empty together. The
            // assertion below adds their row counts and expects 0 + 0 + 0.
            Assert.True(antibacks.DeleteByDevID(4));
            Assert.True(interlocks.DeleteByDevID(4));
            Assert.True(linkages.DeleteByDevID(4));
            Assert.Equal(0, Rows(antibacks.GetList("")) + Rows(interlocks.GetList("")) + Rows(linkages.GetList("")));
        }

        [Fact]
        public void First_open_and_its_employees_go_with_their_door()
        {
            IAccFirstOpen firstOpens = Dal<IAccFirstOpen>();
            firstOpens.Add(new AccFirstOpen { door_id = 5, timeseg_id = 6 });
            int id = firstOpens.GetMaxId() - 1;
            Assert.Equal(5, firstOpens.GetModel(id).door_id);

            IAccFirstOpenEmp employees = Dal<IAccFirstOpenEmp>();
            // Adding a list of two employees returns 1, while the next line finds two rows.
            Assert.Equal(1, employees.Add(new List<AccFirstOpenEmp> {
                new AccFirstOpenEmp { accfirstopen_id = id, employee_id = 7 },
                new AccFirstOpenEmp { accfirstopen_id = id, employee_id = 8 } }));
            Assert.Equal(2, Rows(employees.GetList("accfirstopen_id=" + id)));
            Assert.True(employees.DeleteByUserAndOpenID(8, id));
            // Once employee 8 is removed, the only row left for this first-open is employee 7.
            Assert.Equal(7, employees.DataConvert(employees.GetList("accfirstopen_id=" + id).Tables[0].Rows[0]).employee_id);

            // Deleting by door removes the first-open record and also its employees.
            Assert.True(firstOpens.DeleteByDoorId(5));
            Assert.Null(firstOpens.GetModel(id));
            Assert.Equal(0, Rows(employees.GetList("")));
            // This part checks the second path: deleting by time segment 6 also takes the
            // employees of the first-open that uses it.
            firstOpens.Add(new AccFirstOpen { door_id = 9, timeseg_id = 6 });
            employees.Add(new AccFirstOpenEmp { accfirstopen_id = firstOpens.GetMaxId() - 1, employee_id = 7 });
            Assert.True(firstOpens.DeleteByTimeId(6));
            Assert.Equal(0, Rows(employees.GetList("")));
        }

        [Fact]
        public void Multi_card_groups_and_settings()
        {
            IAccMorecardempGroup groups = Dal<IAccMorecardempGroup>();
            int gid = groups.GetMaxId();
            groups.Add(new AccMorecardempGroup { group_name = "Guards", memo = "night", StdValidOnHoliday = true });
            AccMorecardempGroup group = groups.GetModel(gid);
            Assert.Equal("Guards", group.group_name);
            Assert.True(group.StdValidOnHoliday);
            Assert.True(groups.Exists("Guards"));
            AddPerson(12, gid);
            // Acount reads 1 because AddPerson put person 12 into this group.
            Assert.Equal(1, groups.GetModel(gid).Acount);

            IAccMorecardset settings = Dal<IAccMorecardset>();
            int sid = settings.GetMaxId();
            settings.Add(new AccMorecardset { comb_name = "Vault", door_id = 1, CombNo = 1 });
            Assert.Equal("Vault", settings.GetModel(sid).comb_name);

            IAccMorecardGroup members = Dal<IAccMorecardGroup>();
            members.Add(new AccMorecardGroup { comb_id = sid, group_id = gid, opener_number = 2 });
            // GetModel takes its id as a string here, so the int is turned into one with + "".
            Assert.Equal(2, members.GetModel(members.GetMaxId() - 1 + "").opener_number);
            // GetFields returns a DataTable, not a DataSet, so Rows is read on it directly.
            Assert.Equal(1, members.GetFields("opener_number", "comb_id=" + sid).Rows.Count);

            // deleting the group deletes the combinations it is in
            Assert.True(groups.Delete(gid));
            Assert.Equal(0, Rows(members.GetList("")));
            // The combination that held the group is gone as well.
            Assert.Null(settings.GetModel(sid));
            // The person placed in the group is kept, and its morecard_group_id is set back to 0.
            Assert.Equal("0", DbHelperOleDb.GetSingle("select morecard_group_id from USERINFO").ToString());
        }

        [Fact]
        public void Door_groups_of_access_levels()
        {
            IAccLevelsetDoorGroup doorGroups = Dal<IAccLevelsetDoorGroup>();
            doorGroups.Add(new AccLevelsetDoorGroup { acclevelset_id = 1, accdoor_id = 2, accdoor_device_id = 3 });
            doorGroups.Add(new AccLevelsetDoorGroup { acclevelset_id = 1, accdoor_id = 4, accdoor_device_id = 5 });
            // This is the second of the two rows, the one with door 4.
            AccLevelsetDoorGroup doorGroup = doorGroups.GetModel(doorGroups.GetMaxId() - 1);
            Assert.Equal(4, doorGroup.accdoor_id);
            doorGroup.level_timeseg_id = 9;
            Assert.True(doorGroups.Update(doorGroup));
            Assert.Equal(9, doorGroups.GetModel(doorGroup.id).level_timeseg_id);
            // Deleting by door 2 removes the first row only. Deleting by access level 1 then
            // removes what is left.
            Assert.True(doorGroups.DeleteByDoorID(2));
            Assert.True(doorGroups.DeleteByAcclevelsetID(1));
            Assert.Equal(0, Rows(doorGroups.GetList("")));
        }

        [Fact]
        public void Maps_and_door_positions()
        {
            IAccMap maps = Dal<IAccMap>();
            int mid = maps.GetMaxId();
            maps.Add(new AccMap { map_name = "Floor 1", map_path = "f1.png", width = 800, height = 600 });
            Assert.Equal(600, maps.GetModel(mid).height);
            Assert.True(maps.Exists("Floor 1"));
            AccMap map = maps.GetModel(mid);
            map.status = 2;
            Assert.True(maps.Update(map));
            Assert.Equal(2, maps.GetModel(mid).status);

            IAccMapdoorpos positions = Dal<IAccMapdoorpos>();
            // The position refers to the map by mid, which is read before the map's Add.
            positions.Add(new AccMapdoorpos { map_id = mid, map_door_id = 2, left = 40, top = 50 });
            AccMapdoorpos position = positions.GetModel(positions.GetMaxId() - 1);
            Assert.Equal(50, position.top);
            position.left = 45;
            position.status = 2;
            Assert.True(positions.Update(position));
            Assert.Equal(45, positions.GetModel(position.id).left);
            Assert.Equal(2, positions.GetModel(position.id).status);
            // The map's positions are deleted first, and then the map itself.
            Assert.True(positions.DeleteByMapID(mid));
            Assert.True(maps.Delete(mid));
        }

        [Fact]
        public void Monitor_action_alarm_attendance_and_backup_logs()
        {
            IAccMonitorLog monitor = Dal<IAccMonitorLog>();
            monitor.Add(new AccMonitorLog { time = Day, pin = "12", card_no = "998", device_id = 1, event_type = 27, description = "door opened" });
            AccMonitorLog entry = monitor.GetModel(monitor.GetMaxId() - 1);
            Assert.Equal("door opened", entry.description);
            Assert.Equal(27, entry.event_type);
            // Delete takes a where clause and returns the number of rows it removed, here 1.
            Assert.Equal(1, monitor.Delete("pin='12'"));

            IActionLog actions = Dal<IActionLog>();
            actions.Add(new ActionLog { action_time = Day, user_id = 1, object_repr = "door 1", action_flag = 2 });
            Assert.Equal("door 1", actions.GetModel(actions.GetMaxId() - 1).object_repr);

            IAlarmLog alarms = Dal<IAlarmLog>();
            alarms.Add(new AlarmLog { Operator = "admin", EnrollNumber = "12", LogTime = Day, AlarmType = 3 });
            Assert.Equal(3, alarms.GetModel(alarms.GetMaxId() - 1).AlarmType);

            ICheckInOut punches = Dal<ICheckInOut>();
            punches.Add(new CheckInOut { USERID = 12, CHECKTIME = Day, CHECKTYPE = "I", sn = "SN1" });
            List<CheckInOut> added;
            // Adding a list returns 1 for the one punch, and the list goes back through the out
            // parameter.
            Assert.Equal(1, punches.Add(new List<CheckInOut> { new CheckInOut { USERID = 13, CHECKTIME = Day, CHECKTYPE = "O" } }, out added));
            // The argument is 12, the USERID of the first punch, and its CHECKTIME reads back as
            // Day.
            Assert.Equal(Day, punches.GetModel(12).CHECKTIME);
            // Two punches are listed, one from each Add overload.
            Assert.Equal(2, Rows(punches.GetList("")));

            IDbBackUpLog backups = Dal<IDbBackUpLog>();
            backups.Add(new DbBackUpLog { user_id = 1, starttime = Day, imflag = true, successflag = "1" });
            Assert.True(backups.GetModel(backups.GetMaxId() - 1).imflag);
        }

        [Fact]
        public void Departments_and_their_admins()
        {
            IDepartments departments = Dal<IDepartments>();
            int id = departments.GetMaxId();
            departments.Add(new Departments { DEPTNAME = "Sales", code = "S01", SUPDEPTID = 1, InLate = 1 });
            Departments department = departments.GetModel(id);
            Assert.Equal("Sales", department.DEPTNAME);
            Assert.Equal(1, department.InLate);
            // GetDptCode gives the department's code when given its id.
            Assert.Equal("S01", departments.GetDptCode(id));
            Assert.True(departments.ExistsDeptName("Sales"));

            IDeptAdmin admins = Dal<IDeptAdmin>();
            admins.Add(new DeptAdmin { user_id = 9, dept_id = id });
            Assert.Equal(id, admins.GetModel(admins.GetMaxId() - 1).dept_id);
            // The admin row is deleted by department before the department itself.
            Assert.True(admins.DeleteByDeptID(id));
            Assert.True(departments.Delete(id));
        }

        [Fact]
        public void Device_commands_clock_times_parameters_and_wiegand_formats()
        {
            IDevCmds commands = Dal<IDevCmds>();
            commands.Add(new DevCmds { SN_id = 2, CmdContent = "DATA UPDATE user", CmdCommitTime = DateTime.Now, CmdImmediately = true });
            commands.Add(new DevCmds { SN_id = 2, CmdContent = "DATA DELETE user", CmdCommitTime = DateTime.Now });
            // GetCount takes a where clause, and both commands for SN_id 2 match it.
            Assert.Equal(2, commands.GetCount("SN_id=2"));
            // UpdateStatus returns the number of rows it changed, here both commands.
            Assert.Equal(2, commands.UpdateStatus(1, "SN_id=2"));
            // The device id goes in as a string, and the result is the number of commands deleted.
            Assert.Equal(2, commands.DeleteByMachineId("2"));

            IIClockDsTime clockTimes = Dal<IIClockDsTime>();
            clockTimes.Add(new IClockDsTime { dst_name = "Summer", mode = 1, start_time = "3-31 2", end_time = "10-27 3" });
            Assert.Equal("Summer", clockTimes.GetModel(clockTimes.GetMaxId() - 1).dst_name);

            IAttParam parameters = Dal<IAttParam>();
            parameters.Add(new AttParam { PARANAME = "MinsLate", PARATYPE = "int", PARAVALUE = "10" });
            // Parameters are found by PARANAME, not by a number.
            Assert.Equal("10", parameters.GetModel("MinsLate").PARAVALUE);
            // Update finds the row by PARANAME and writes the value 15 over 10.
            Assert.True(parameters.Update(new AttParam { PARANAME = "MinsLate", PARATYPE = "int", PARAVALUE = "15" }));
            Assert.True(parameters.Exists("MinsLate"));

            IAccWiegandfmt formats = Dal<IAccWiegandfmt>();
            formats.Add(new AccWiegandfmt { wiegand_name = "W26", wiegand_count = 26, cid_start = 2, cid_count = 24 });
            Assert.Equal(26, formats.GetModel(formats.GetMaxId() - 1).wiegand_count);
            Assert.True(formats.Exists("W26"));

            ISTD_WiegandFmt stdFormats = Dal<ISTD_WiegandFmt>();
            stdFormats.Add(new STD_WiegandFmt { DoorId = 1, OutWiegandFmt = "Wiegand26", InWiegandFmt = "Wiegand34", InBitCount = 34 });
            Assert.Equal("Wiegand34", stdFormats.GetModel(stdFormats.GetMaxId() - 1).InWiegandFmt);
            Assert.True(stdFormats.ExistsDoorId(1));
        }

        [Fact]
        public void Fingerprint_face_and_bio_templates()
        {
            ITemplate fingerprints = Dal<ITemplate>();
            fingerprints.Add(new Template { USERID = 12, FINGERID = 6, TempPlate = new byte[] { 1, 2, 3 }, Valid = 1, Fpversion = "10", USETYPE = 2, DivisionFP = 1 });
            Template fingerprint = fingerprints.GetModel(fingerprints.GetMaxId() - 1);
            Assert.Equal(new byte[] { 1, 2, 3 }, fingerprint.TempPlate);
            Assert.Equal(2, fingerprint.USETYPE);
            Assert.Equal(1, fingerprint.DivisionFP);
            // The dictionary maps a USERID to its number of templates. User 12 has the one
            // template added above.
            Assert.Equal(1, fingerprints.GetUserId_TemplateCountDic("")[12]);

            IFaceTemp faces = Dal<IFaceTemp>();
            faces.Add(new FaceTemp { UserId = 12, Pin = "12", FaceId = 1, Size = 4, Valid = 1, Template = new byte[] { 9, 8, 7, 6 } });
            Assert.Equal(new byte[] { 9, 8, 7, 6 }, faces.GetModel(faces.GetMaxId() - 1).Template);
            // The pins go in as a list of quoted SQL literals, here '12'.
            Assert.True(faces.DeleteByPinList("'12'"));

            // bio templates through the BLL: a fingerprint with 9.0 and 10.0 data gives two rows
            BioTemplateBLL bio = new BioTemplateBLL(m_app);
            // The fingerprint has both TEMPLATE3 and TEMPLATE4 data, so Add returns 2 rows.
            Assert.Equal(2, bio.Add(new Template { USERID = 12, Pin = "12", FINGERID = 3, Valid = 1, TEMPLATE3 = new byte[] { 1 }, TEMPLATE4 = new byte[] { 2 } }));
            // The face has a single template and gives one row.
            Assert.Equal(1, bio.Add(new FaceTemp { UserId = 12, Pin = "12", FaceId = 1, Valid = 1, Template = new byte[] { 5 } }));
            List<BioTemplate> stored = bio.GetBioTemplateList("12", BioTemplateType.FingerPrint);
            // the duplicate check leaves the record itself out
            BioTemplate first = stored[0];
            // Passing the record's own ID leaves it out of the check, so no duplicate is found.
            Assert.False(bio.Exists(first.BadgeNumber, first.BioType, first.Version, first.TemplateNO, first.TemplateNOIndex, first.ID));
            // With 0 as the id nothing is left out, so the same key finds the stored record.
            Assert.True(bio.Exists(first.BadgeNumber, first.BioType, first.Version, first.TemplateNO, first.TemplateNOIndex, 0));
            List<Template> back = bio.BiotemplateToFPTmpList(stored);
            // Converting back restores the template data into Template objects; the first one
            // carries { 2 } in TEMPLATE4.
            Assert.Equal(new byte[] { 2 }, back[0].TEMPLATE4);
            Assert.Equal(new byte[] { 5 }, bio.BiotemplateToFaceTmpList(bio.GetBioTemplateList("12", BioTemplateType.Face))[0].Template);
            // User 12 stored two fingerprint rows, but the count returned when "9" is passed is 1.
            Assert.Equal(1, bio.GetUserId_BioTemplateCountDic(BioTemplateType.FingerPrint, "9")[12]);
            // It removes three rows: the two fingerprint rows and one face row added through the
            // BLL.
            Assert.Equal(3, bio.DeletePinList(new List<string> { "12" }));
        }

        [Fact]
        public void Issued_cards()
        {
            IPersonnelIssuecard cards = Dal<IPersonnelIssuecard>();
            int id = cards.GetMaxId();
            cards.Add(new PersonnelIssuecard { UserID_id = 12, cardno = "1234567", isvalid = true, issuedate = Day });
            // Search takes the user id and returns the id of the card issued to that user.
            Assert.Equal(id, cards.Search(12));
            PersonnelIssuecard card = cards.GetModel(id);
            card.cardno = "7654321";
            Assert.True(cards.Update(card));
            Assert.Equal("7654321", cards.GetModel(id).cardno);
            // The person is added only now, so the listing's join has a row that gives the name
            // column 'Ann'.
            AddPerson(12, 0);
            Assert.Equal("Ann", cards.GetList("UserID_id=12").Tables[0].Rows[0]["name"]);
            Assert.True(cards.DeleteByUserId(12));
        }

        [Fact]
        public void Custom_reports_and_their_fields()
        {
            ICustomReport reports = Dal<ICustomReport>();
            int id = reports.GetMaxId();
            reports.Add(new CustomReport { ReportName = "Late", Memo = "monthly" });
            Assert.Equal("Late", reports.GetModel(id).ReportName);

            IReportField fields = Dal<IReportField>();
            fields.Add(new ReportField { CRId = id, TableName = "USERINFO", FieldName = "Name", ShowIndex = 1 });
            fields.Add(new ReportField { CRId = id, TableName = "USERINFO", FieldName = "CardNo", ShowIndex = 2 });
            // A field is removed by report id, table and field name together, so only Name goes
            // and CardNo stays.
            Assert.True(fields.Delete(id, "USERINFO", "Name"));
            Assert.Equal("CardNo", fields.DataConvert(fields.GetList("CRId=" + id).Tables[0].Rows[0]).FieldName);
            // The report ids go in as a string list, and the report itself is deleted after its
            // fields.
            Assert.True(fields.DeleteByReportIdList(id.ToString()));
            Assert.True(reports.Delete(id));
        }

        [Fact]
        public void Level_data_classes_list_people_with_their_levels()
        {
            IAccTimeseg segments = Dal<IAccTimeseg>();
            segments.Add(new AccTimeseg { timeseg_name = "Always" });
            // The level row is inserted with raw SQL and points at the segment just added through
            // GetMaxId() - 1.
            DbHelperOleDb.ExecuteSql("insert into acc_levelset(level_name, level_timeseg_id) values ('All doors', " + (segments.GetMaxId() - 1) + ")");
            // The link assumes the new level got id 1, which holds here because the database had
            // no level rows before.
            DbHelperOleDb.ExecuteSql("insert into acc_levelset_emp(acclevelset_id, employee_id) values (1, 12)");
            AddPerson(12, 0);
            // The first listed row joins the level, its time segment and person 12, so all three
            // names can be read from it.
            DataRow row = Dal<ILevelDataClass>().GetList().Tables[0].Rows[0];
            Assert.Equal("All doors", row["level_name"]);
            Assert.Equal("Always", row["timeseg_name"]);
            Assert.Equal("Ann", row["Name"]);
        }
    }
}
