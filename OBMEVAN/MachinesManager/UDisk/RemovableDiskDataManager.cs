/*
 * Moves device data between the program and per-device folders on removable drives. On import,
 * removable drives are scanned for root folders named "<x>_udata". Each folder's tabledesc.u gives
 * row descriptions keyed by lower-case table name. The native BufferToProtocolData decodes a .u
 * file into comma-separated text, ImportUData turns that text into a DataTable, and GetData merges
 * the tables into the caller's table by column name. On export, GetMachineDirectory prepares a
 * folder, and ExportData builds a table from a row description, copies matching columns, writes
 * rows as Key=Value text and has ProtocolDataToBuffer encode them into the file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Data;
using OBMEVAN.Data.Model;
using OBMEVAN.Utils;
using OBMEVAN.ConfigManager;
using Utils;

namespace OBMEVAN.MachinesManager.UDisk
{
    /// <summary>
    /// Has only static members and keeps no state, so every call enumerates drives and reads files
    /// afresh.
    /// </summary>
    public class RemovableDiskDataManager
    {
        #region "设备数据导入协议类"

        /// <summary>
        /// 解析行描述
        /// </summary>
        /// <param name="ProStruct"></param>
        /// <param name="Buffer"></param>
        /// <param name="Datalen"></param>
        /// <returns></returns>
        [DllImport("plcommpro.dll")]
        public static extern int BufferToProtocolData(String ProStruct, ref Byte Buffer, Int32 Datalen);

        /// <summary>
        /// 生成一个UDATA文件
        /// </summary>
        /// <param name="Buffer"></param>
        /// <param name="Datas"></param>
        /// <param name="ProStruct"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        [DllImport("plcommpro.dll")]
        public static extern int ProtocolDataToBuffer(ref Byte Buffer, String Datas, String ProStruct, String TableName);

        #endregion "设备数据导入协议类"

        #region "数据存储类型枚举"

        /// <summary>
        /// Chooses the .u file and the tabledesc.u entry that GetData and ExportData work on.
        /// GetData handles only User, Template, FingerVein, TimeZone, UserAuthorize and
        /// FaceTemplate. ExportData handles every value except LossCard, and for LossCard it throws
        /// because no description is found.
        /// </summary>
        public enum DiskDataType
        {
            /// <summary>
            /// 人员信息
            /// </summary>
            User,

            /// <summary>
            /// 指纹
            /// </summary>
            Template,

            /// <summary>
            /// 指静脉
            /// </summary>
            FingerVein,

            /// <summary>
            /// 时间段
            /// </summary>
            TimeZone,

            /// <summary>
            /// 门禁权限
            /// </summary>
            UserAuthorize,

            /// <summary>
            /// 识别面部
            /// </summary>
            FaceTemplate,

            /// <summary>
            /// 假期
            /// </summary>
            Holiday,

            /// <summary>
            /// 首卡开门
            /// </summary>
            FirstCard,

            /// <summary>
            /// 多卡开门
            /// </summary>
            MultimCard,

            /// <summary>
            /// 出入记录
            /// </summary>
            InOutFun,

            /// <summary>
            /// 挂失卡
            /// </summary>
            LossCard,
        }

        #endregion "数据存储类型枚举"

        /// <summary>
        /// 获取本机可移动磁盘列表
        /// </summary>
        /// <returns></returns>
        public static List<DriveInfo> GetRemovableDiskList()
        {
            // Keeps only drives reported as removable and skips any whose root name begins with
            // "A", such as "A:\".
            List<DriveInfo> RemovableDiskList = new List<DriveInfo>();
            DriveInfo[] LocalDriveList = DriveInfo.GetDrives();
            foreach (DriveInfo di in LocalDriveList)
            {
                //过滤条件
                if (di.DriveType != DriveType.Removable || di.Name.Substring(0, 1).Equals("A"))
                {
                    continue;
                }
                RemovableDiskList.Add(di);
            }
            return RemovableDiskList;
        }

        /// <summary>
        ///  获取所有以_udata为后缀的目录
        /// </summary>
        /// <param name="di"></param>
        /// <returns></returns>
        public static List<DirectoryInfo> GetUDataDirectoryList(DriveInfo di)
        {
            // Looks only at the direct subfolders of the drive root. A name must split on '_' into
            // exactly two parts, and the second part must equal "udata" in any case. So "5_udata"
            // and "5_UDATA" pass, while "udata", "a_b_udata" and "5_udata_old" do not.
            List<DirectoryInfo> UDataDirectory = new List<DirectoryInfo>();
            try
            {
                // DriveInfo.Name is the drive's root path, so this is the root folder.
                DirectoryInfo dir = new DirectoryInfo(di.Name);
                if (null == dir || !dir.Exists)
                {
                    return UDataDirectory;
                }

                DirectoryInfo[] childDirs = dir.GetDirectories();
                if (null == childDirs || childDirs.Length <= 0)
                {
                    return UDataDirectory;
                }
                string[] Parts;
                foreach (DirectoryInfo udir in childDirs)
                {
                    Parts = udir.Name.Split('_');
                    if (Parts.Length != 2)
                    {
                        continue;
                    }
                    if (Parts[1].ToLower() == "udata")
                    {
                        UDataDirectory.Add(udir);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during the scan ends it and returns the folders gathered so far,
                // which may be none.
                return UDataDirectory;
            }
            return UDataDirectory;
        }
     
        /// <summary>
        /// 获取带有Udata后缀的目录集合
        /// </summary>
        /// <param name="di"></param>
        /// <returns></returns>
        public static Dictionary<string, DirectoryInfo> GetUdataDirDictionary(DriveInfo di)
        {
            // Keys are folder names, which are unique among one root's subfolders, so Add never
            // meets a duplicate.
            Dictionary<string, DirectoryInfo> DirDictionary = new Dictionary<string, DirectoryInfo>();
            List<DirectoryInfo> listDir = GetUDataDirectoryList(di);
            for (int i = 0; i < listDir.Count; i++)
            {
              DirDictionary.Add(listDir[i].Name, listDir[i]);
            }
            return DirDictionary;
        }

        /// <summary>
        /// 取得指定目录中，指定文件名的文件信息
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static FileInfo GetFileInDir(string FileName, DirectoryInfo dir)
        {
            // Returns null for a null folder or when no file matches.
            if (null == dir)
            {
                return null;
            }
            FileInfo[] files = dir.GetFiles();
            // Both names are upper-cased and compared whole, so "USER.U" finds "user.u"; the first
            // match in GetFiles order is returned.
            foreach (FileInfo file in files)
            {
                if (file.Name.ToUpper() == FileName.ToUpper())
                {
                    return file;
                }
            }

            return null;
        }

        /// <summary>
        /// 构建目录描述集合
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static Dictionary<string, string> GetTableDescDictionary(DirectoryInfo dir)
        {
            // A folder without tabledesc.u yields an empty dictionary, and GetData treats that as
            // a reason to skip the folder.
            string Name = "tabledesc.u";
            Dictionary<string, string> tableDescDictionary = new Dictionary<string, string>();

            FileInfo fi = GetFileInDir(Name, dir);
            if (null == fi)
            {
                return tableDescDictionary;
            }
            // The file is read whole with StreamReader's default UTF-8 decoding and then parsed by
            // ConstructTableDescDic.
            FileStream fs = new FileStream(fi.FullName, FileMode.Open);
            StreamReader sr = new StreamReader(fs);
            string tableDesc = sr.ReadToEnd();
            tableDescDictionary = ConstructTableDescDic(tableDesc);
            sr.Close();
            fs.Close();
            sr = null;
            fs = null;
            return tableDescDictionary;
        }
        /// <summary>
        /// 构建表描述信息
        /// </summary>
        /// <param name="Description"></param>
        /// <returns></returns>
        public static Dictionary<string, string> ConstructTableDescDic(string Description)
        {
            // Null or empty text gives an empty dictionary.
            Dictionary<string, string> tableDescDictionary = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(Description))
            {
                return tableDescDictionary;
            }
            // Splitting on the characters '\r' and '\n' with empty entries removed accepts both
            // CRLF and bare LF line ends and drops blank lines.
            string[] rows = Description.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string key;
            foreach (string row in rows)
            {
                // The key is the text before the first '=', lower-cased, and the stored value is
                // the whole line. For the line "User=a,Pin=b,Name=c" the key is "user", and
                // GenerateTableByRowDescribe later reads that line as table "User" with columns
                // Pin and Name. Only the first line for a given key is kept.
                key = row.Substring(0, row.IndexOf('=')).ToLower();
                if (!tableDescDictionary.ContainsKey(key))
                {
                    tableDescDictionary.Add(key, row);
                }
            }
            return tableDescDictionary;
        }
        /// <summary>
        /// 返回带有 Options.U 文件的目录信息，以机器 Sn 作为键值
        /// </summary>
        /// <param name="di"></param>
        /// <returns></returns>
        public static Dictionary<string,FileInfo> GetOptionDic(DriveInfo di)
        {
            // Scans each udata folder's options.u and maps its upper-cased SN value to that file.
            string FileName = "options.u";
            string[] rows, parts;
            Dictionary<string, FileInfo> OptionDic = new Dictionary<string, FileInfo>();
            string sn = string.Empty;
            FileInfo fi;
            List<DirectoryInfo> ListDir = GetUDataDirectoryList(di);
            for (int i = 0; i < ListDir.Count; i++)
            {
                fi = GetFileInDir(FileName, ListDir[i]);
                if (null == fi)
                {
                    continue;
                }
                //获取文件描述信息
                FileStream fs = new FileStream(fi.FullName, FileMode.Open);
                StreamReader sr = new StreamReader(fs);
                string options = sr.ReadToEnd();
                sr.Close();
                fs.Close();
                sr = null;
                fs = null;
                // Lines are split as in ConstructTableDescDic, so CRLF and LF both work.
                rows = options.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (string row in rows)
                {
                    // Because empty entries are removed, "SN=" yields one part and is skipped.
                    // Only the text between the first and second '=' is used as the value:
                    // "SN=a=b" gives "a".
                    parts = row.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (null == parts || parts.Length <= 1)
                    {
                        continue;
                    }
                    // The key match ignores case, so "sn=..." also counts.
                    if (parts[0].ToUpper() != "SN")
                    { 
                        continue;
                    }
                    sn = parts[1];
                    if (string.IsNullOrEmpty(sn))
                    {
                        continue;
                    }
                    // If an earlier folder already claimed this SN, it is not recorded again, and
                    // the remaining lines of this file are still scanned.
                    if (OptionDic.ContainsKey(sn.ToUpper()))
                    {
                        continue;
                    }

                    // Each folder therefore contributes at most one entry, under the first SN line
                    // that is not already taken.
                    OptionDic.Add(sn.ToUpper(), fi);
                    break;//得到相应内容之后，就停止解析
                }

            }

            return OptionDic;
        }

        /// <summary>
        /// 导入数据
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="BufferDescription"></param>
        /// <param name="dt"></param>
        /// <param name="DataEncode"></param>
        /// <returns></returns>
        public static int ImportUData(string FileName, string BufferDescription, out DataTable dt, System.Text.Encoding DataEncode)
        {
            int returnValue = 0;
            // dt is assigned before any check, so every early return hands the caller an empty
            // table.
            dt = new DataTable();

            //判断目的文件是否存在
            if (!File.Exists(FileName))
            {
                return -17;
            }

            Byte[] Buffer;
            // BufferToProtocolData decodes in place, and the text is then read back out of Buffer,
            // so Buffer has to hold the output as well as the input.
            Byte[] TmpBuffer = OBMEVAN.Utils.SysFile.ReadFile(FileName);
            //为防止出现异常，所以扩大数据的数组长度
            Buffer = new Byte[TmpBuffer.Length * 3];
            // The file bytes go to the start of the enlarged buffer, and the rest stays zero.
            Array.Copy(TmpBuffer, 0, Buffer, 0, TmpBuffer.Length);
            // An empty file returns 0 with an empty table and makes no native call.
            if (TmpBuffer.Length <= 0)
            {
                return returnValue;
            }

            // Passing ref Buffer[0] gives the native code the address of the array's first byte,
            // and the length passed is the file size, not the enlarged size. A negative result is
            // an error code and is returned with dt still empty.
            returnValue = BufferToProtocolData(BufferDescription, ref Buffer[0], TmpBuffer.Length);
            if (returnValue < 0)
            {
                return returnValue;
            }

            // A null encoding falls back to Encoding.Default; GetData logs the same fallback.
            if (DataEncode == null)
            {
                DataEncode = Encoding.Default;
            }

            string Content = DataEncode.GetString(Buffer);
            if (string.IsNullOrEmpty(Content))
            {
                return returnValue;
            }
            // The first non-empty line is the header of comma-separated column names. Each column
            // gets DataColumn's default type, string.
            string[] Rows = Content.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string[] Cols = Rows[0].Split(',');
            for (int i = 0; i < Cols.Length; i++)
            {
                dt.Columns.Add(Cols[i]);
            }
            DataRow dr;
            string[] RowData;
            // BeginLoadData and EndLoadData turn off notifications, index upkeep and constraint
            // checks while the rows go in.
            dt.BeginLoadData();
            for (int r = 1; r < Rows.Length; r++)
            {
                // Rows are split on ',' with no quoting, and any row whose field count differs
                // from the header's is dropped. With the header "Pin,Name", "1,Tom" becomes a row,
                // but "2" and "3,A,B" are skipped.
                RowData = Rows[r].Split(',');
                if (RowData.Length != Cols.Length)
                {
                    continue;
                }
                dr = dt.NewRow();
                for (int c = 0; c < Cols.Length; c++)
                {
                    dr[c] = RowData[c];
                }
                dt.Rows.Add(dr);
            }
            dt.EndLoadData();
            // On success the non-negative native result is returned.
            return returnValue;
        }

        /// <summary>
        /// 时间转换
        /// </summary>
        /// <param name="DT"></param>
        /// <returns></returns>
        public static DateTime reTime(string DT)
        {
            // An empty string gives today's date at midnight. Otherwise the string needs at least
            // eight characters: characters 0 to 3 are the year, 4 to 5 the month and 6 to 7 the
            // day. These are joined with '/' and parsed by Convert.ToDateTime under the current
            // culture, and anything past the eighth character is ignored.
            DateTime JiTime = DateTime.Now.Date;
            if (DT.ToString() != "")
            {
                string Year = "";
                string Month = "";
                string Day = "";
                Year = DT.Substring(0, 4);
                Month = DT.Substring(4, 2);
                Day = DT.Substring(6, 2);

                JiTime = Convert.ToDateTime(Year + "/" + Month + "/" + Day);
            }
            return JiTime;
        }

        /// <summary>
        /// 获取表描述文件内容
        /// </summary>
        /// <param name="dir"></param>
        /// <returns></returns>
        public static string GetTableDescriptionFileContent(DirectoryInfo dir)
        {
            // Returns tabledesc.u as raw text, or an empty string when the folder has none,
            // whereas GetTableDescDictionary parses it.
            string Name = "tabledesc.u";
            Dictionary<string, string> tableDescDictionary = new Dictionary<string, string>();

            FileInfo fi = GetFileInDir(Name, dir);
            if (null == fi)
            {
                return "";
            }
            FileStream fs = new FileStream(fi.FullName, FileMode.Open);
            StreamReader sr = new StreamReader(fs);
            string tableDesc = sr.ReadToEnd();
            sr.Close();
            fs.Close();
            sr = null;
            fs = null;
            return tableDesc;
        }

        /// <summary>
        /// 取得可移动磁盘数量
        /// </summary>
        public static int RemovableDriveCount
        {
            get
            {
                // Re-enumerates every drive on each read.
                return GetRemovableDiskList().Count;
            }
        }

        /// <summary>
        /// 获取各个设备的数据
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="dataEncode"></param>
        /// <param name="dtDest"></param>
        /// <returns></returns>
        public static void GetData(DiskDataType dataType, System.Text.Encoding dataEncode, DataTable dtDest)
        {
            // Collects one data type from every udata folder on every removable drive into dtDest,
            // which only gains rows here and is never cleared.
            int returnValue = 0;
            string tableDescription = string.Empty;
            DataTable dtCurrent;//保存当前读取的数据
            FileInfo fileInfo = null;
            List<DirectoryInfo> dirList;
            List<DriveInfo> driveList = GetRemovableDiskList();
            Dictionary<string, string> descDic;
            foreach (DriveInfo info in driveList)
            {
                dirList = GetUDataDirectoryList(info);

                if (dirList.Count <= 0)
                {
                    continue;
                }

                foreach (DirectoryInfo dir in dirList)
                {
                    // Folders without a usable tabledesc.u are skipped.
                    descDic = GetTableDescDictionary(dir);
                    if (descDic.Count <= 0)
                    {
                        continue;
                    }

                    // tableDescription is reset for each folder but fileInfo is not. For a type
                    // with no case below, the description stays empty, and the check after the
                    // switch skips the folder.
                    tableDescription = string.Empty;
                    switch (dataType)
                    {
                        case DiskDataType.User:
                            fileInfo = GetFileInDir("user.u", dir);
                            tableDescription = descDic.ContainsKey("user") ? descDic["user"] : "";
                            break;
                        case DiskDataType.Template:
                            fileInfo = GetFileInDir("templatev10.u", dir);
                            tableDescription = descDic.ContainsKey("templatev10") ? descDic["templatev10"] : "";
                            break;
                        case DiskDataType.FingerVein:
                            fileInfo = GetFileInDir("fvtemplate.u", dir);
                            tableDescription = descDic.ContainsKey("fvtemplate") ? descDic["fvtemplate"] : "";
                            break;
                        case DiskDataType.UserAuthorize:
                            fileInfo = GetFileInDir("userauthorize.u", dir);
                            tableDescription = descDic.ContainsKey("userauthorize") ? descDic["userauthorize"] : "";
                            break;
                        case DiskDataType.TimeZone:
                            fileInfo = GetFileInDir("timezone.u", dir);
                            tableDescription = descDic.ContainsKey("timezone") ? descDic["timezone"] : "";
                            break;
                        case DiskDataType.FaceTemplate:
                            fileInfo = GetFileInDir("ssrface7.u", dir);
                            tableDescription = descDic.ContainsKey("ssrface7") ? descDic["ssrface7"] : "";
                            break;

                    }

                    // A folder is skipped when its data file is missing or tabledesc.u has no line
                    // for the table.
                    if (null == fileInfo || string.IsNullOrEmpty(tableDescription))
                    {
                        continue;
                    }

                    // Each folder is imported and merged on its own, so one folder's error code
                    // does not stop the rest; exceptions from ImportUData pass to the caller.
                    returnValue = ImportUData(fileInfo.FullName, tableDescription, out dtCurrent, dataEncode);
                    if (returnValue >= 0)
                    {
                        TransportRow(dtCurrent, dtDest);
                    }
                    else
                    {
                        // The log entry holds the file path, the row description, the encoding
                        // actually used and the error text from PullSDkErrorInfos, and then the
                        // loop goes on.
                        LogServer.Log(string.Format("ResolveUDataError:File={0},Describe={1},Encoding={2},ErrorInfo={3}", fileInfo.FullName, tableDescription, dataEncode ?? System.Text.Encoding.Default, PullSDkErrorInfos.GetInfo(returnValue)), true);//Error
                    }
                }
            }

        }

        /// <summary>
        /// 导入数据
        /// </summary>
        /// <param name="dtSource"></param>
        /// <param name="dtDest"></param>
        private static void TransportRow(DataTable dtSource, DataTable dtDest)
        {
            // Copies every source row into a new row of dtDest, filling only the columns whose
            // names match when case is ignored.
            List<string> commonCols = new List<string>();
            Dictionary<string, DataColumn> diClonsDest = new Dictionary<string, DataColumn>();
            // Destination names are stored upper-cased; if two names differ only in case, the
            // first column wins.
            foreach (DataColumn dc in dtDest.Columns)
            {
                if (!diClonsDest.ContainsKey(dc.ColumnName.ToUpper()))
                {
                    diClonsDest.Add(dc.ColumnName.ToUpper(), dc);
                }
            }

            foreach (DataColumn dc in dtSource.Columns)
            {
                // Matching uses the upper-cased name, but the source spelling is what goes into
                // commonCols.
                if (diClonsDest.ContainsKey(dc.ColumnName.ToUpper()))
                {
                    if (!commonCols.Contains(dc.ColumnName))
                    {
                        commonCols.Add(dc.ColumnName);
                    }
                }
            }

            // With no shared column, nothing is added at all, not even empty rows.
            if (commonCols.Count <= 0)
            {
                return;
            }
            DataRow dr;
            foreach (DataRow dr1 in dtSource.Rows)
            {
                dr = dtDest.NewRow();
                foreach (string col in commonCols)
                {
                    // dr[col] looks up the source spelling on the destination row.
                    // DataColumnCollection falls back to a case-insensitive lookup when no exact
                    // name exists, so source "Pin" fills destination "PIN". Destination columns
                    // with no match keep their default value.
                    dr[col] = dr1[col];
                }
                dtDest.Rows.Add(dr);
            }
        }

        /// <summary>
        /// 获取设备数据目录
        /// </summary>
        /// <param name="machine"></param>
        /// <param name="di"></param>
        public static DirectoryInfo GetMachineDirectory(Machines machine, DriveInfo di)
        {
            //查找制定的目录
            DirectoryInfo dir = new DirectoryInfo(di.RootDirectory.FullName + machine.MachineNumber + "_udata");
            // The folder path is the root path plus MachineNumber plus "_udata".
            // RootDirectory.FullName already ends with a separator, so machine 3 on drive E gives
            // "E:\3_udata", a name that GetUDataDirectoryList accepts.
            if (!dir.Exists)
            {
                // A missing folder is created only when the machine has a table description to put
                // in it; otherwise null is returned and nothing is created.
                if (string.IsNullOrEmpty(machine.UDataTableDescription))
                {
                    return null;
                }

                // A new DirectoryInfo is built so that later lookups see the folder that now
                // exists.
                Directory.CreateDirectory(dir.FullName);
                dir = new DirectoryInfo(dir.FullName);
            }
            else//如果目录已存在，则将所有存数据的文件作废。
            {
                // Each .u file other than tabledesc.u and options.u is truncated to zero length by
                // opening it with FileMode.Create. Old data is dropped while the file names and
                // the two description files stay.
                FileInfo[] dataFiles = dir.GetFiles();
                for (int i = 0; i < dataFiles.Length; i++)
                {
                    if (dataFiles[i].Name.ToUpper() == "tabledesc.u".ToUpper() || dataFiles[i].Name.ToUpper() == "options.u".ToUpper())
                    {
                        continue;
                    }
                    if (dataFiles[i].Name.ToUpper().EndsWith(".U"))
                    {
                        FileStream fs = new FileStream(dataFiles[i].FullName, FileMode.Create, FileAccess.Write);
                        fs.Close();
                        fs = null;
                        // Clearing the array entry only drops the reference; the file stays on
                        // disk, now empty.
                        dataFiles[i] = null;
                    }
                }
            }

            //写入 tabledesc.u
            FileInfo ftabledesc = GetFileInDir("tabledesc.u", dir);
            // An existing tabledesc.u is kept as it is, even if the machine's description differs.
            // If none exists and the machine has no description, null is returned; this can happen
            // only for a folder that already existed.
            if (null == ftabledesc)
            {
                if (string.IsNullOrEmpty(machine.UDataTableDescription))
                {
                    return null;
                }

                ftabledesc = new FileInfo(dir.FullName + "\\tabledesc.u");
                FileStream fs = new FileStream(ftabledesc.FullName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                sw.Write(machine.UDataTableDescription);
                sw.Close();
                fs.Close();
                sw = null;
                fs = null;
            }

            //写入 options.u
            FileInfo foptions = GetFileInDir("options.u", dir);
            // options.u is written only when absent, with UserCnt and FingerCnt fixed at 0. Its SN
            // line is what GetOptionDic keys on.
            if (null == foptions)
            {
                foptions = new FileInfo(dir.FullName + "\\options.u");
                FileStream fs = new FileStream(foptions.FullName, FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                sw.Write(string.Format("MachineType={0}\r\nDeviceID={1}\r\nDeviceName={2}\r\nSN={3}\r\nFirmVer={4}\r\nUserCnt={5}\r\nFingerCnt={6}", machine.device_type, machine.MachineNumber, machine.MachineAlias, machine.sn, machine.FirmwareVersion, 0, 0));
                sw.Close();
                fs.Close();
                sw = null;
                fs = null;
            }

            // Rereads tabledesc.u, including one just written, and makes sure an empty "<key>.u"
            // exists for every described table. The keys are lower-case, so these file names are
            // too.
            Dictionary<string, string> descDic = GetTableDescDictionary(dir);

            FileInfo fi;
            foreach (string key in descDic.Keys)
            {
                fi = new FileInfo(dir.FullName + "\\" + key + ".u");
                if (!fi.Exists)
                {
                    FileStream fs = new FileStream(fi.FullName, FileMode.Create, FileAccess.Write);
                    fs.Close();
                    fs = null;
                    fi = null;
                }
            }

            // The returned folder is ready for ExportData calls.
            return dir;
        }

        /// <summary>
        /// 导出数据到指定的数据导入文件
        /// </summary>
        /// <param name="dataType"></param>
        /// <param name="dtSource"></param>
        /// <param name="DataDir"></param>
        /// <returns></returns>
        public static int ExportData(DiskDataType dataType, DataTable dtSource, DirectoryInfo DataDir)
        {
            // A null or empty source writes nothing and returns 0, so the data file is left as it
            // is.
            if (dtSource == null || dtSource.Rows.Count <= 0)
            {
                return 0;
            }

            int bufferLength = 0;
            string tableDescription = string.Empty;
            string protocolData = string.Empty;
            Byte[] protocolBuffer = null;
            DataTable dtCurrent;

            FileInfo fiData = null;
            Dictionary<string, string> descDic = GetTableDescDictionary(DataDir);
            tableDescription = string.Empty;
            // Each case finds the data file in DataDir, falls back to the path DataDir\<name>.u,
            // and takes the matching tabledesc.u line.
            switch (dataType)
            {
                case DiskDataType.User:
                    fiData = GetFileInDir("user.u", DataDir);
                    fiData = fiData ?? new FileInfo(String.Concat(DataDir.FullName, @"\user.u"));
                    tableDescription = descDic.ContainsKey("user") ? descDic["user"] : "";
                    break;
                case DiskDataType.Template:
                    fiData = GetFileInDir("templatev10.u", DataDir);
                    fiData = fiData ?? new FileInfo(String.Concat(DataDir.FullName, @"\templatev10.u"));
                    tableDescription = descDic.ContainsKey("templatev10") ? descDic["templatev10"] : "";
                    break;
                case DiskDataType.FingerVein:
                    fiData = GetFileInDir("fvtemplate.u", DataDir);
                    fiData = fiData ?? new FileInfo(String.Concat(DataDir.FullName, @"\fvtemplate.u"));
                    tableDescription = descDic.ContainsKey("fvtemplate") ? descDic["fvtemplate"] : "";
                    break;
                case DiskDataType.UserAuthorize:
                    fiData = GetFileInDir("userauthorize.u", DataDir);
                    fiData = fiData ?? new FileInfo(String.Concat(DataDir.FullName, @"\userauthorize.u"));
                    tableDescription = descDic.ContainsKey("userauthorize") ? descDic["userauthorize"] : "";
                    break;
                case DiskDataType.TimeZone:
                    fiData = GetFileInDir("timezone.u", DataDir);
                    fiData = fiData ?? new FileInfo(String.Concat(DataDir.FullName, @"\timezone.u"));
                    tableDescription = descDic.ContainsKey("timezone") ? descDic["timezone"] : "";
                    break;
                case DiskDataType.FaceTemplate:
                    fiData = GetFileInDir("ssrface7", DataDir);
                    fiData = fiData ?? new FileInfo(String.Concat(DataDir.FullName, @"\ssrface7.u"));
                    tableDescription = descDic.ContainsKey("ssrface7") ? descDic["ssrface7"] : "";
                    break;
                case DiskDataType.FirstCard:
                    fiData = GetFileInDir("firstcard", DataDir);
                    fiData = fiData ?? new FileInfo(String.Concat(DataDir.FullName, @"\firstcard.u"));
                    tableDescription = descDic.ContainsKey("firstcard") ? descDic["firstcard"] : "";
                    break;
                case DiskDataType.Holiday:
                    fiData = GetFileInDir("holiday", DataDir);
                    fiData = fiData ?? new FileInfo(String.Concat(DataDir.FullName, @"\holiday.u"));
                    tableDescription = descDic.ContainsKey("holiday") ? descDic["holiday"] : "";
                    break;
                case DiskDataType.InOutFun:
                    fiData = GetFileInDir("inoutfun", DataDir);
                    fiData = fiData ?? new FileInfo(String.Concat(DataDir.FullName, @"\inoutfun.u"));
                    tableDescription = descDic.ContainsKey("inoutfun") ? descDic["inoutfun"] : "";
                    break;
                case DiskDataType.MultimCard:
                    fiData = GetFileInDir("multimcard", DataDir);
                    fiData = fiData ?? new FileInfo(String.Concat(DataDir.FullName, @"\multimcard.u"));
                    tableDescription = descDic.ContainsKey("multimcard") ? descDic["multimcard"] : "";
                    break;
            }

            // An empty description means the folder lacks that table's line or the type has no
            // case here, as with LossCard. Either way the result is an ArgumentException with a
            // localized message.
            if (string.IsNullOrEmpty(tableDescription))
            {
                throw new ArgumentException(ShowMsgInfos.GetInfo("RowDesriptionNotFound","未找到行描述信息，请到设备上下载"));
            }

            // The export table's columns come from the description, not from dtSource. Source
            // columns that the description lacks are dropped, and described columns missing from
            // the source are written with an empty value.
            dtCurrent = GenerateTableByRowDescribe(tableDescription);
            TransportRow(dtSource, dtCurrent);//赋值操作。
            protocolData = GenerateProtocolData(dtCurrent);
            // The output buffer is sized to the ANSI byte count of the protocol text.
            protocolBuffer = new byte[Encoding.Default.GetByteCount(protocolData)];
            // ProtocolDataToBuffer fills protocolBuffer from the text and returns the number of
            // bytes produced, or a negative error code.
            bufferLength = ProtocolDataToBuffer(ref protocolBuffer[0], protocolData, tableDescription, dtCurrent.TableName);

            //发生错误
            if (bufferLength < 0)
            {
                // On error the failure is logged and the code is returned before the file is
                // opened, so the data file keeps its earlier content.
                LogServer.Log(string.Format("ExportUDataError:File={0},Describe={1},ErrorInfo={2}", fiData.FullName, tableDescription, PullSDkErrorInfos.GetInfo(bufferLength)), true);//Error
                return bufferLength;
            }

            //写入数据
            FileStream fs = null;

            try
            {
                // FileMode.Create truncates an existing file, and only the first bufferLength
                // bytes of the buffer are written.
                fs = new FileStream(fiData.FullName, FileMode.Create, FileAccess.Write);//创建或写入
                fs.Write(protocolBuffer, 0, bufferLength);
                fs.Flush();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The stream is closed whether or not the write threw, and any exception goes on
                // to the caller.
                if (null != fs)
                {
                    fs.Close();
                    fs = null;
                }
            }
            return bufferLength;
        }

        /// <summary>
        /// 将表字段描述信息，转换为表结构，用以表数据填充
        /// </summary>
        /// <param name="RowDescription"></param>
        /// <returns></returns>
        private static DataTable GenerateTableByRowDescribe(string RowDescription)
        {
            // The table name comes from the first comma-separated piece and each column from a
            // later piece, taking the part before '='; what follows '=' is ignored. A description
            // with no pieces gives an empty, unnamed table, and every column is typed string.
            DataTable dt = new DataTable();
            string[] RowInfos = RowDescription.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (null == RowInfos || RowInfos.Length <= 0)
            {
                return dt;
            }
            string[] stuc = RowInfos[0].Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (stuc != null && stuc.Length > 0)
            {
                dt.TableName = stuc[0];
            }

            for (int i = 1; i < RowInfos.Length; i++)
            {
                stuc = RowInfos[i].Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (stuc != null && stuc.Length > 0)
                {
                    dt.Columns.Add(stuc[0], typeof(string));
                }
            }
            return dt;
        }

        /// <summary>
        /// 生成协议数据
        /// </summary>
        /// <param name="dtData"></param>
        /// <returns></returns>
        private static string GenerateProtocolData(DataTable dtData)
        {
            // Each row becomes Column=Value pairs in column order, separated by tabs and ending in
            // CRLF. CR and LF are removed from values so that no value can split a record: columns
            // Pin and Name holding 1 and "A\r\nB" give "Pin=1\tName=AB\r\n". A DBNull cell prints
            // as "Name=" with nothing after it.
            DataRow dr;
            DataColumn dc;
            StringBuilder sbData = new StringBuilder();

            for (int r = 0; r < dtData.Rows.Count; r++)
            {
                dr = dtData.Rows[r];
                for (int c = 0; c < dtData.Columns.Count; c++)
                {
                    dc = dtData.Columns[c];
                    sbData.AppendFormat("{0}={1}", dc.ColumnName, dr[dc].ToString().Replace("\n","").Replace("\r",""));
                    sbData.Append(c + 1 == dtData.Columns.Count ? "\r\n" : "\t");
                }
            }

            return sbData.ToString();
        }
    }
}
