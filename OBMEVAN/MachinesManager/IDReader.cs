/*
 * Wraps a native ID-card reader library (Termb.dll) behind an instance that tracks one open port
 * and runs every device call under a single lock. Open connects and stores the port number the
 * library returns, IsConnected checks that this number is positive, and Close releases the port
 * and resets the number to zero. ReadIDInfo connects on demand, reads the card, then loads the
 * fixed-layout record and the photo bitmap that the library leaves as files in the application's
 * startup folder. Each public call returns either a native result or one of the negative
 * IDReaderError codes; Busy means the lock could not be taken within one second. GetMinZuText is a
 * static helper that turns a two-digit code into display text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using OBMEVAN.Utils;
using OBMEVAN.ConfigManager;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// Provides helper class to manipulate the ID-reading device
    /// </summary>
    /// <remarks>
    /// this class provides those functions: check connection; get SAM Id; read card and return ID information
    /// </remarks>
    public class IDReader
    {
        /// <summary>
        /// ID Reader Errors
        /// </summary>
        public enum IDReaderError
        { 
            /// <summary>
            /// Zero is set apart from the negative codes below, and none of the methods here assign
            /// it themselves.
            /// </summary>
            FailedOrReadCardError = 0,
            /// <summary>
            /// Decode Photo Error
            /// </summary>
            DecodePhotoError = -1,
            /// <summary>
            /// wlt file ext error
            /// </summary>
            WLTFileExtError=-2,
            /// <summary>
            /// open wlt file error
            /// </summary>
            OpenWLTFileError = -3,
            /// <summary>
            /// wlt file format error
            /// </summary>
            WLTFileFormatError=-4,
            /// <summary>
            /// unauthorized software
            /// </summary>
            UnAuthorizedSoftware=-5,
            /// <summary>
            /// invalid parameter
            /// </summary>
            InvalidParameter = -11,
            /// <summary>
            /// unknown failure
            /// </summary>
            Unknown = -100,
            /// <summary>
            /// Device busy
            /// </summary>
            Busy = -101,
            /// <summary>
            /// device not connected
            /// </summary>
            NotConnected = -102,
            /// <summary>
            /// no card detected
            /// </summary>
            NoCardDetected = -103,
            /// <summary>
            /// no ic card reader detected 
            /// </summary>
            NoReaderDetected = -104,
        }

        #region 扩用法及strcut

        /// <summary>
        /// The callers in this class treat a positive return from these native entry points as
        /// success, except GetSAMID, where only 1 counts; a positive InitCommExt result is kept as
        /// the port number.
        /// </summary>
        [DllImport("Termb.dll")]
        protected static extern int InitCommExt();

        [DllImport("Termb.dll")]
        protected static extern int CloseComm();

        [DllImport("Termb.dll")]
        protected static extern int Authenticate();

        [DllImport("Termb.dll")]
        protected static extern int Read_Content(int Active);
        [DllImport("Termb.dll")]
        protected static extern int GetSAMID(byte[] samid);
        [DllImport("Termb.dll")]
        protected static extern int GetBmpPhoto(string wltFilePath);

        /// <summary>
        /// Maps a two-digit code string to its display text by exact key lookup, so "07" matches
        /// but "7" falls through to the unknown-code text. A null code returns an empty string
        /// without building the table.
        /// </summary>
        public static string GetMinZuText(string MinZuCode)
        {
            if (null == MinZuCode)
            {
                return "";
            }
            else
            {
                // The table is built on the first non-null call and then kept in the static field
                // for the life of the process.
                if (null == dicMinZuCode_Text)
                {
                    dicMinZuCode_Text = new Dictionary<string, string>();
                    dicMinZuCode_Text.Add("01", "汉");
                    dicMinZuCode_Text.Add("02", "蒙古");
                    dicMinZuCode_Text.Add("03", "回");
                    dicMinZuCode_Text.Add("04", "藏");
                    dicMinZuCode_Text.Add("05", "维吾尔");
                    dicMinZuCode_Text.Add("06", "苗");
                    dicMinZuCode_Text.Add("07", "彝");
                    dicMinZuCode_Text.Add("08", "壮");
                    dicMinZuCode_Text.Add("09", "布依");
                    dicMinZuCode_Text.Add("10", "朝鲜");
                    dicMinZuCode_Text.Add("11", "满");
                    dicMinZuCode_Text.Add("12", "侗");
                    dicMinZuCode_Text.Add("13", "瑶");
                    dicMinZuCode_Text.Add("14", "白");
                    dicMinZuCode_Text.Add("15", "土家");
                    dicMinZuCode_Text.Add("16", "哈尼");
                    dicMinZuCode_Text.Add("17", "哈萨克");
                    dicMinZuCode_Text.Add("18", "傣");
                    dicMinZuCode_Text.Add("19", "黎");
                    dicMinZuCode_Text.Add("20", "傈僳");
                    dicMinZuCode_Text.Add("21", "佤");
                    dicMinZuCode_Text.Add("22", "畲");
                    dicMinZuCode_Text.Add("23", "高山");
                    dicMinZuCode_Text.Add("24", "拉祜");
                    dicMinZuCode_Text.Add("25", "水");
                    dicMinZuCode_Text.Add("26", "东乡");
                    dicMinZuCode_Text.Add("27", "纳西");
                    dicMinZuCode_Text.Add("28", "景颇");
                    dicMinZuCode_Text.Add("29", "柯尔克孜");
                    dicMinZuCode_Text.Add("30", "土");
                    dicMinZuCode_Text.Add("31", "达斡尔");
                    dicMinZuCode_Text.Add("32", "仫佬");
                    dicMinZuCode_Text.Add("33", "羌");
                    dicMinZuCode_Text.Add("34", "布朗");
                    dicMinZuCode_Text.Add("35", "撒拉");
                    dicMinZuCode_Text.Add("36", "毛南");
                    dicMinZuCode_Text.Add("37", "仡佬");
                    dicMinZuCode_Text.Add("38", "锡伯");
                    dicMinZuCode_Text.Add("39", "阿昌");
                    dicMinZuCode_Text.Add("40", "普米");
                    dicMinZuCode_Text.Add("41", "塔吉克");
                    dicMinZuCode_Text.Add("42", "怒");
                    dicMinZuCode_Text.Add("43", "乌孜别克");
                    dicMinZuCode_Text.Add("44", "俄罗斯");
                    dicMinZuCode_Text.Add("45", "鄂温克");
                    dicMinZuCode_Text.Add("46", "德昂");
                    dicMinZuCode_Text.Add("47", "保安");
                    dicMinZuCode_Text.Add("48", "裕固");
                    dicMinZuCode_Text.Add("49", "京");
                    dicMinZuCode_Text.Add("50", "塔塔尔");
                    dicMinZuCode_Text.Add("51", "独龙");
                    dicMinZuCode_Text.Add("52", "鄂伦春");
                    dicMinZuCode_Text.Add("53", "赫哲");
                    dicMinZuCode_Text.Add("54", "门巴");
                    dicMinZuCode_Text.Add("55", "珞巴");
                    dicMinZuCode_Text.Add("56", "基诺");
                }

                if (dicMinZuCode_Text.ContainsKey(MinZuCode))
                {
                    return dicMinZuCode_Text[MinZuCode];
                }
                else
                {
                    // Unknown codes are echoed back after a fixed prefix, so the raw value stays
                    // visible; for example "99" gives the prefix, a space and "99".
                    return "未知民族代号 " + MinZuCode;
                }
            }
        }

        #endregion

        /// <summary>
        /// Filled lazily by GetMinZuText and null until the first lookup.
        /// </summary>
        private static Dictionary<string, string> dicMinZuCode_Text;
        /// <summary>
        /// Holds the value InitCommExt returned; IsConnected is true only while this is above zero,
        /// and a successful Close sets it back to zero.
        /// </summary>
        private int PortNumber;
        /// <summary>
        /// Every public method takes this lock before touching the native library, so only one
        /// thread talks to the device at a time.
        /// </summary>
        private object objLock = new object();
        /// <summary>
        /// Milliseconds a public method waits for the lock before returning IDReaderError.Busy.
        /// </summary>
        private readonly int LockTimeOut = 1000;

        /// <summary>
        /// whether the device is connected
        /// </summary>
        public bool IsConnected
        {
            get
            {
                // A zero or negative value left by a failed connect attempt in ReadIDInfo also
                // counts as disconnected.
                return PortNumber > 0;
            }
        }
        /// <summary>
        /// Reads the reader's SAM identifier into a 64-byte buffer while holding the lock. It
        /// returns the native result, NotConnected when no port is open, Busy on lock timeout, or
        /// Unknown if the native call throws. SAMID stays empty unless the native call returns
        /// exactly 1.
        /// </summary>
        public int GetSAMId(out string SAMID)
        {
            int ret=(int)IDReaderError.NotConnected;
            SAMID = "";
            // TryEnter with a timeout returns Busy instead of waiting indefinitely behind another
            // thread's device call.
            if (Monitor.TryEnter(objLock, LockTimeOut))
            {
                try
                {
                    if (IsConnected)
                    {//read card
                        byte[] sampid = new byte[64];
                        ret = GetSAMID(sampid);
                        if (ret == 1)
                        {
                            // Trailing NUL padding becomes spaces and is then trimmed, so a buffer
                            // holding "AB" followed by 62 zero bytes gives "AB".
                            SAMID = Encoding.ASCII.GetString(sampid).Replace('\0', ' ').Trim();
                        }
                    }
                    else
                    {//device not connected
                        ret = (int)IDReaderError.NotConnected;
                    }
                }
                catch (Exception)
                {
                    ret = (int)IDReaderError.Unknown;
                }
                finally { Monitor.Exit(objLock); }
            }
            else
            {//lock fail
                ret = (int)IDReaderError.Busy;
            }

            return ret;
        }

        /// <summary>
        /// Reads the card, opening the port first if needed. info starts as a default structure and
        /// img starts as null, and each is replaced only when its file is read successfully, so
        /// callers must check both even when the return value is positive.
        /// </summary>
        public int ReadIDInfo(int ContentId, out IDCardInfo info, out Image img)
        {
            int ret = (int)IDReaderError.NotConnected;
            img = null;
            info = new IDCardInfo();
            if (Monitor.TryEnter(objLock, LockTimeOut))
            {
                try
                {
                    if (!IsConnected)
                    {
                        // Unlike Open, this stores the raw result even when it is zero or
                        // negative, which still leaves IsConnected false.
                        ret = InitCommExt();
                        PortNumber = ret;
                        if (!IsConnected)
                        {
                            ret = (int)IDReaderError.NoReaderDetected;
                            // Returning from inside try still runs the finally block, so the lock
                            // is released.
                            return ret;
                        }
                    }
                    else
                    {
                        ret = PortNumber;
                    }
                    if (ret > 0)
                    {
                        ret = Authenticate();
                        if (!(ret > 0))
                        {
                            ret = (int)IDReaderError.NoCardDetected;
                        }
                    }

                    // ContentId is passed straight to the native call, and a positive result from
                    // it gates both file reads below.
                    ret = Read_Content(ContentId);
                    if (ret > 0)
                    {
                        //读取基本信息
                        string path = Application.StartupPath;
                        // The separator is added only when it is missing, so the file names join
                        // onto the folder correctly either way.
                        if (!path.EndsWith("\\"))
                        {
                            path += "\\";
                        }
                        try
                        {
                            var fs = new FileStream(path + "wz.txt", FileMode.Open);
                            // The record is decoded only when the file holds at least one full
                            // structure's worth of bytes; a shorter file leaves info at its
                            // default. Only the first Marshal.SizeOf bytes are read.
                            if (fs.Length >= Marshal.SizeOf(typeof(IDCardInfo)))
                            {
                                byte[] buf = new byte[Marshal.SizeOf(typeof(IDCardInfo))];
                                fs.Read(buf, 0, buf.Length);

                                info = UDisk.StructureHelper.Bytes2Struct<IDCardInfo>(buf);
                            }
                            fs.Close();
                        }
                        catch (Exception ex)
                        {
                            // A failure here is logged together with the folder path and does not
                            // stop the photo step.
                            LogServer.Log("Exception in IDReader.ReadIDInfo_GetBaseInfo: " + ex.Message + "\r\n" + path, true);
                        }

                        //读取相片信息

                        try
                        {
                            // After a positive result the method reads zp.bmp from the same
                            // folder. This result then becomes the value ReadIDInfo returns.
                            ret = GetBmpPhoto(path + "xp.wlt");
                            if (ret > 0)
                            {
                                var fs = new FileStream(path + "zp.bmp", FileMode.Open);
                                byte[] buf = new byte[fs.Length];
                                fs.Read(buf, 0, buf.Length);
                                fs.Close();

                                MemoryStream ms = new MemoryStream(buf);
                                // Image.FromStream needs its stream to stay open for the image's
                                // lifetime. The image is therefore copied into a new Bitmap before
                                // the temporary image and the stream are disposed, which leaves
                                // img independent of ms.
                                Image tmp = Image.FromStream(ms);
                                img = new Bitmap(tmp);
                                tmp.Dispose();
                                ms.Close();
                            }
                            else
                            {//照片解码错误
                                LogServer.Log("Error in IDReader.ReadIDInfo_ConvertPhoto: " + ret, true);
                            }

                        }
                        catch (Exception ex)
                        {
                            LogServer.Log("Exception in IDReader.ReadIDInfo_GetPhotoInfo: " + ex.Message + "\r\n" + path, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors outside the two inner try blocks replace the result with Unknown and
                    // are logged.
                    ret = (int)IDReaderError.Unknown;
                    LogServer.Log("Exception in IDReader.ReadIDInfo: " + ex.Message, true);
                }
                finally { Monitor.Exit(objLock); }
            }
            else
            {//can not lock
                ret = (int)IDReaderError.Busy;
            }

            return ret;
        }
        /// <summary>
        /// 打开ID设备。
        /// </summary>
        /// <returns></returns>
        public int Open()
        {
            // Connects only when no port is open. A zero or negative InitCommExt result is
            // returned without touching PortNumber, and a call made while already connected just
            // returns the stored port number.
            int ret;
            if (Monitor.TryEnter(objLock, LockTimeOut))
            {
                try
                {
                    if (!IsConnected)
                    {
                        ret = InitCommExt();
                        if (ret > 0)
                        {
                            PortNumber = ret;
                        }
                    }
                    else
                    {
                        ret = PortNumber;
                    }
                }
                catch
                {
                    ret = (int)IDReaderError.Unknown;
                }
                finally { Monitor.Exit(objLock); }
            }
            else
            {
                ret = (int)IDReaderError.Busy;
            }

            return ret;
        }
        /// <summary>
        /// 关闭ID设备
        /// </summary>
        /// <returns></returns>
        public int Close()
        {
            int ret;
            if (Monitor.TryEnter(objLock, LockTimeOut))
            {
                // Starting at 1 means that closing a reader that is already closed reports success
                // without calling the library.
                ret = 1;
                try
                {
                    if (IsConnected)
                    {
                        ret = CloseComm();
                        if (ret > 0)
                        {
                            // PortNumber is cleared only when CloseComm reports success; otherwise
                            // the reader still counts as connected, and a later Close tries again.
                            PortNumber = 0;
                        }
                    }
                }
                catch
                {

                }
                finally { Monitor.Exit(objLock); }
            }
            else
            {
                ret = (int)IDReaderError.Busy;
            }

            return ret;       }
        /// <summary>
        /// finalize
        /// </summary>
        ~IDReader()
        {
            // Runs Close when the object is collected so that an open port is released, under the
            // same one-second lock wait as any other call.
            Close();
        }
    }
}
