/*
 * Exercises the U-disk paths end to end. Panel .u tables are written by
 * RemovableDiskDataManager.ExportData and read back by ImportUData, checked against row
 * descriptions fetched from a panel through the application's IDeviceServer. The standalone
 * terminal's binary user, fingerprint, face and attendance files go through StdUDiskDal and are
 * decoded with StructureHelper.Bytes2StructList to check field values and record sizes.
 * FaceDataConverter is checked between database, U-disk and pull forms, including a round trip
 * through IFaceTemp. Each test instance gets its own temporary folder, and the Database collection
 * keeps these tests from running in parallel with the others in it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using OBMEVAN.Access;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model.StdUDiskModel;
using OBMEVAN.Framework;
using OBMEVAN.MachinesManager;
using OBMEVAN.MachinesManager.UDisk;
using Xunit;
using DBFaceTemp = OBMEVAN.Data.Model.FaceTemp;
using UFaceTemp = OBMEVAN.Data.Model.StdUDiskModel.FaceTemp;

namespace Backend.Tests
{
    /// <summary>
    /// U-disk import and export: the panel's .u tables through RemovableDiskDataManager and
    /// the panel stand-in's conversion, the standalone terminal's binary files through StdUDiskDal,
    /// and the face conversions. Each test writes to a folder of its own.
    /// </summary>
    [Collection("Database")]
    public class UDiskTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test writes into a folder of its own
        /// and file names such as user.dat never collide between tests.
        /// </summary>
        private readonly string m_dir = TestDirs.New();
        public void Dispose()
        {
            // Deletes recursively; an IOException, for example from a file still held open, leaves
            // the folder behind rather than failing the finished test.
            try { Directory.Delete(m_dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// The row descriptions of a panel, read from the panel through the plug-in's device server.
        /// </summary>
        private static string PanelTableDescription()
        {
            // Each call builds a separate application on its own fresh folder, so the device
            // server it hands out starts with no state from other tests.
            IApplication app = Program.CreateApplication(TestDirs.New());
            IDeviceServer dev = (IDeviceServer)app.GetService(typeof(IDeviceServer));
            dev.InitDevice(new Machines { ConnectType = 1, IP = "10.8.0.1", Port = 4370, CommPassword = "" });
            Assert.Equal(0, dev.Connect());
            // The buffer is passed by its first element; size goes in as the capacity (64 KiB) and
            // comes back as the byte count actually filled, which bounds the decode below.
            byte[] buffer = new byte[64 * 1024];
            int size = buffer.Length;
            Assert.Equal(0, dev.GetDeviceFileData(ref buffer[0], ref size, "tabledesc.u", ""));
            dev.Disconnect();
            return Encoding.Default.GetString(buffer, 0, size);
        }

        /// <summary>
        /// The first array gives the column names and every later array is one row, so all columns
        /// are string-typed; called with no arrays at all it throws on rows[0].
        /// </summary>
        private static DataTable Table(params string[][] rows)
        {
            DataTable dt = new DataTable();
            foreach (string col in rows[0])
            {
                dt.Columns.Add(col);
            }
            foreach (string[] row in rows.Skip(1))
            {
                dt.Rows.Add(row);
            }
            return dt;
        }

        private static string[] Column(DataTable dt, string col)
        {
            // Every value is turned into text, so rows can be compared by plain string arrays
            // whatever the column type on import.
            return dt.Rows.Cast<DataRow>().Select(r => r[col].ToString()).ToArray();
        }

        [Fact]
        public void PanelTablesExportToAMachinesFolderAndImportBack()
        {
            // GetMachineDirectory makes the folder at a drive's root, which Mono's DriveInfo can't point
            // at a temporary folder: the folder gets the panel's row descriptions the way it writes them
            DirectoryInfo dir = new DirectoryInfo(m_dir);
            // The description text is stored exactly as the panel returns it, so the names in desc
            // are the ones the panel itself uses.
            File.WriteAllText(Path.Combine(m_dir, "tabledesc.u"), PanelTableDescription());
            Dictionary<string, string> desc = RemovableDiskDataManager.GetTableDescDictionary(dir);

            // 2576 bytes counting up by three and wrapping past 255, base64-encoded; the template
            // rows use two 800-character slices of this text, the face rows the whole of it.
            string face = Convert.ToBase64String(Enumerable.Range(0, 2576).Select(i => (byte)(i * 3)).ToArray());
            var tables = new[]
            {
                new { Type = RemovableDiskDataManager.DiskDataType.User, Name = "user", Key = "Name",
                      Data = Table(new[] { "Pin", "Name", "CardNo", "Privilege" }, new[] { "1", "张三", "123456", "14" }, new[] { "2", "Bob", "", "0" }) },
                new { Type = RemovableDiskDataManager.DiskDataType.Template, Name = "templatev10", Key = "Template",
                      Data = Table(new[] { "PIN", "FingerID", "Valid", "Template" }, new[] { "1", "6", "1", face.Substring(0, 800) }, new[] { "1", "7", "3", face.Substring(800, 800) }) },
                new { Type = RemovableDiskDataManager.DiskDataType.FaceTemplate, Name = "ssrface7", Key = "Face",
                      Data = Table(new[] { "Pin", "FaceID", "Size", "Face" }, new[] { "1", "0", "2576", face }, new[] { "1", "1", "2576", face }) },
                new { Type = RemovableDiskDataManager.DiskDataType.UserAuthorize, Name = "userauthorize", Key = "AuthorizeDoorId",
                      Data = Table(new[] { "Pin", "AuthorizeTimezoneId", "AuthorizeDoorId" }, new[] { "1", "1", "15" }, new[] { "2", "2", "1" }) },
                new { Type = RemovableDiskDataManager.DiskDataType.TimeZone, Name = "timezone", Key = "MonTime1",
                      Data = Table(new[] { "TimezoneId", "MonTime1", "Hol3Time3" }, new[] { "1", "8000000", "1" }, new[] { "2", "12001300", "" }) },
            };
            // For each table the .u file is written, read back with that table's own description,
            // and must yield both rows; the first column and Key, a harder value such as a
            // non-ASCII name or long base64 text, must come back unchanged and in order.
            foreach (var t in tables)
            {
                Assert.True(RemovableDiskDataManager.ExportData(t.Type, t.Data, dir) > 0);
                DataTable read;
                Assert.Equal(2, RemovableDiskDataManager.ImportUData(Path.Combine(dir.FullName, t.Name + ".u"), desc[t.Name], out read, null));
                Assert.Equal(Column(t.Data, t.Key), Column(read, t.Key));
                Assert.Equal(Column(t.Data, t.Data.Columns[0].ColumnName), Column(read, t.Data.Columns[0].ColumnName));
            }
        }

        [Fact]
        public void AFileOfATableTheDescriptionDoesNotNameIsRefused()
        {
            // ConstructTableDescDic parses the description text directly, without a folder.
            Dictionary<string, string> desc = RemovableDiskDataManager.ConstructTableDescDic(PanelTableDescription());
            DirectoryInfo dir = new DirectoryInfo(m_dir);
            // The folder's description names only user and timezone.
            File.WriteAllText(Path.Combine(m_dir, "tabledesc.u"), desc["user"] + "\r\n" + desc["timezone"] + "\r\n");
            Assert.True(RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.User, Table(new[] { "Pin" }, new[] { "1" }), dir) > 0);

            DataTable read;
            // The user file is read with the timezone description, so the file's table does not
            // match the description it is read with.
            int ret = RemovableDiskDataManager.ImportUData(Path.Combine(m_dir, "user.u"), desc["timezone"], out read, null);
            Assert.Equal(-8, ret);
            Assert.Contains("-8", PullSDkErrorInfos.GetInfo(ret));
            // Holiday, which this folder's description does not list, is expected to throw
            // ArgumentException rather than return an error code.
            Assert.Throws<ArgumentException>(() => RemovableDiskDataManager.ExportData(RemovableDiskDataManager.DiskDataType.Holiday, Table(new[] { "Holiday" }, new[] { "20240101" }), dir));
        }

        [Fact]
        public void StandaloneUsersExportInBothLayouts()
        {
            StdUDiskDal udisk = new StdUDiskDal();
            DirectoryInfo dir = new DirectoryInfo(m_dir);
            // With FpVersion 10 only the v10 template file is created, not template.dat.
            Assert.True(udisk.InitializeFiles(dir, new Machines { FpVersion = 10 }));
            Assert.True(File.Exists(Path.Combine(m_dir, "template.fp10.1")) && !File.Exists(Path.Combine(m_dir, "template.dat")));
            List<UserInfo> users = new List<UserInfo>
            {
                new UserInfo { UserId = 7, BadgeNumber = "1007", Name = "Ann", CardNo = "4000000000", PassWord = "12", Privilege = 3 },
                new UserInfo { UserId = 8, BadgeNumber = "1008", Name = "Bob", CardNo = "", PassWord = "", Privilege = 0 },
            };

            // A default Machines gives the black-and-white layout: 56 bytes for two users, so 28
            // bytes per record.
            Assert.Equal(2, udisk.ExportUserInfo(users, dir, new Machines()));
            List<UserBW> bw = OBMEVAN.MachinesManager.UDisk.StructureHelper.Bytes2StructList<UserBW>(File.ReadAllBytes(Path.Combine(m_dir, "user.dat")));
            Assert.Equal(56, new FileInfo(Path.Combine(m_dir, "user.dat")).Length);
            // In this layout the password is not checked, the empty card comes out as 0, and the
            // privilege stays as given.
            Assert.Equal(new[] { "7/1007/Ann/4000000000/3", "8/1008/Bob/0/0" }, bw.Select(u => u.PIN + "/" + u.PIN2 + "/" + u.Name + "/" + u.CardNo + "/" + u.Privilege).ToArray());

            // The TFT layout rewrites the same user.dat: 144 bytes, so 72 per record.
            Assert.Equal(2, udisk.ExportUserInfo(users, dir, new Machines { IsTFTMachine = true }));
            List<User_TFT> tft = OBMEVAN.MachinesManager.UDisk.StructureHelper.Bytes2StructList<User_TFT>(File.ReadAllBytes(Path.Combine(m_dir, "user.dat")));
            Assert.Equal(144, new FileInfo(Path.Combine(m_dir, "user.dat")).Length);
            // Here privilege 3 is expected as 14, the empty password stays empty, the empty card
            // becomes 0, and the first time zone is 1.
            Assert.Equal(new[] { "7/6462/Qrp/02/0619877733/40/8", "8/1008/Bob//0/0/1" }, tft.Select(u => u.PIN + "/" + u.PIN2 + "/" + u.Name + "/" + u.Password + "/" + u.CardNo + "/" + u.Privilege + "/" + u.TimeZones[0]).ToArray());
        }

        [Fact]
        public void StandaloneFingerprintsExportAsV9AndV10()
        {
            StdUDiskDal udisk = new StdUDiskDal();
            DirectoryInfo dir = new DirectoryInfo(m_dir);
            byte[] t1 = Enumerable.Range(1, 500).Select(i => (byte)i).ToArray();
            byte[] t2 = Enumerable.Range(1, 300).Select(i => (byte)(i * 5)).ToArray();
            List<Template> fps = new List<Template>
            {
                new Template { USERID = 7, FINGERID = 6, Flag = 3, TEMPLATE3 = t1, TEMPLATE4 = t1 },
                new Template { USERID = 8, FINGERID = 1, Flag = 1, TEMPLATE3 = t2, TEMPLATE4 = t2 },
            };

            Assert.Equal(2, udisk.ExportFingerPrint(fps, dir, new Machines { FpVersion = 9 }));
            List<Template9> v9 = OBMEVAN.MachinesManager.UDisk.StructureHelper.Bytes2StructList<Template9>(File.ReadAllBytes(Path.Combine(m_dir, "template.dat")));
            // FingerID 6 with Flag 3 is expected as finger 22 in v9, while FingerID 1 with Flag 1
            // keeps 1; Size holds the real template length.
            Assert.Equal(new[] { "7/22/3/500", "8/1/1/300" }, v9.Select(t => t.PIN + "/" + t.FingerID + "/" + t.Valid + "/" + t.Size).ToArray());
            // The v9 template array is longer than the data, so only its first Size bytes are
            // compared.
            Assert.Equal(t2, v9[1].Template.Take(v9[1].Size));

            Assert.Equal(2, udisk.ExportFingerPrint(fps, dir, new Machines { FpVersion = 10 }));
            byte[] file = File.ReadAllBytes(Path.Combine(m_dir, "template.fp10.1"));
            // The v10 file is the records laid end to end, each a 6-byte header followed by the
            // template bytes.
            Assert.Equal(6 + 500 + 6 + 300, file.Length);
            // The first record's total length is read as a UInt16 at offset 0 (here 6 + 500 =
            // 506), which is also where the second record starts.
            Template10 first = new Template10(file.Take(BitConverter.ToUInt16(file, 0)).ToArray());
            Template10 second = new Template10(file.Skip(506).ToArray());
            Assert.Equal("7/22/3", first.PIN + "/" + first.FingerID + "/" + first.Valid);
            Assert.Equal(t1, first.Template);
            Assert.Equal(t2, second.Template);
        }

        [Fact]
        public void FacesConvertBetweenDatabaseUDiskAndPanelForms()
        {
            // a merged face (FaceId 50) of three parts, as the database keeps it
            List<DBFaceTemp> parts = Enumerable.Range(0, 3).Select(i => new DBFaceTemp
            {
                UserId = 7, Pin = "1007", FaceId = i, Size = 2000 + i, Valid = 1, VFCOUNT = i,
                Template = Enumerable.Range(0, 2000 + i).Select(b => (byte)(b + i)).ToArray()
            }).ToList();
            DBFaceTemp merged = FaceDataConverter.MergeDBFace(parts);
            // Each part is 2000 to 2002 bytes, yet the merged template is expected to be exactly
            // three times 2576 bytes.
            Assert.Equal(3 * 2576, merged.Template.Length);

            // U-disk: ssrface.dat, read back and merged again
            StdUDiskDal udisk = new StdUDiskDal();
            // The count is of merged faces (one), while the file holds one record per part.
            Assert.Equal(1, udisk.ExportFaceTemplate(new List<DBFaceTemp> { merged }, new DirectoryInfo(m_dir), new Machines()));
            List<UFaceTemp> ufaces = OBMEVAN.MachinesManager.UDisk.StructureHelper.Bytes2StructList<UFaceTemp>(File.ReadAllBytes(Path.Combine(m_dir, "ssrface.dat")));
            Assert.Equal(new[] { 0, 1, 2 }, ufaces.Select(f => (int)f.FaceID).ToArray());
            // Converting the U-disk records back and merging them must rebuild the merged template
            // byte for byte.
            Assert.Equal(merged.Template, FaceDataConverter.MergeDBFace(FaceDataConverter.StdUFace2DBFace(ufaces)).Template);

            // panel: one ssrface7 record per part, through the plug-in's face table and back
            IApplication app = Program.CreateApplication(TestDirs.New());
            IDeviceServer dev = (IDeviceServer)app.GetService(typeof(IDeviceServer));
            // A second application with a different device address, so this panel's face table is
            // separate from the one PanelTableDescription reads.
            dev.InitDevice(new Machines { ConnectType = 1, IP = "10.8.0.2", Port = 4370, CommPassword = "" });
            Assert.Equal(0, dev.Connect());
            IFaceTemp faces = (IFaceTemp)app.GetService(typeof(IFaceTemp));
            Assert.Equal(0, faces.Add(FaceDataConverter.DBFace2PullFace(merged)));
            int ret = 0;
            // Records are fetched by Pin and sorted by FaceID so they line up with parts; each
            // must come back at its part's own length.
            List<DBFaceTemp> back = FaceDataConverter.PullFace2DBFace(faces.GetList("Pin=1007", "", ref ret).OrderBy(f => f.FaceID).ToList());
            Assert.Equal(parts.Select(p => p.Template), back.Select(f => f.Template));
            // Before merging, back is given the same UserId the parts had.
            back.ForEach(f => f.UserId = 7);
            Assert.Equal(merged.Template, FaceDataConverter.MergeDBFace(back).Template);
            dev.Disconnect();
        }

        [Fact]
        public void StandaloneAttendanceLogImports()
        {
            string file = Path.Combine(m_dir, "1_attlog.dat");
            // Four lines mixing CRLF and LF endings; the two-field line is expected to be skipped,
            // leaving three records.
            File.WriteAllText(file, "1007\t2024-05-06 08:30:00\t1\t0\t0\t0\r\n1008\t2024-05-06 17:31:00\t1\t1\t2\t0\n9\t2024-05-06 18:00:00\t1\t7\t5\t0\r\nshort\tline\r\n");
            List<ObjTransAction> log;
            StdUDiskDal udisk = new StdUDiskDal();

            Assert.Equal(3, udisk.ImportTransaction(file, out log, new Machines { UserExtFmt = 0 }));
            // With UserExtFmt 0 the verify codes 0, 1 and 7 map to FP, RF and UNKNOW.
            Assert.Equal(new[] { VerifiedType.FP, VerifiedType.RF, VerifiedType.UNKNOW }, log.Select(t => t.Verified).ToArray());
            Assert.Equal(new[] { "0", "17", "114" }, log.Select(t => t.InOutState).ToArray());
            Assert.Equal(new[] { EventType.NORMAL_TYPE, EventType.NORMAL_TYPE, EventType.UNREGISTERED_TYPE }, log.Select(t => t.EventType).ToArray());
            // Time_second is expected as the file's timestamp text unchanged.
            Assert.Equal("2024-05-06 17:31:00", log[1].Time_second);

            udisk.ImportTransaction(file, out log, new Machines { UserExtFmt = 1 });
            // With UserExtFmt 1 the same code 7 on the third line becomes FPorPW.
            Assert.Equal(VerifiedType.FPorPW, log[2].Verified);
        }
    }
}
