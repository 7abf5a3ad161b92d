/*
 * Mirrors a 72-byte user record: 2+1+8+24+4+1 bytes, four 2-byte time zones and a 24-byte PIN2,
 * packed without padding. Text fields sit in zero-filled byte arrays that Name, Password and PIN2
 * convert through GetText and SetText. Both use Encoding.Default, so the bytes written depend on
 * the platform's default encoding.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
namespace OBMEVAN.Data.Model.StdUDiskModel
{
    /// <summary>
    /// 彩屏机用户记录(user.dat), 72字节
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct User_TFT
    {
        public UInt16 PIN;
        public byte Privilege;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        private byte[] _Password;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        private byte[] _Name;
        public UInt32 CardNo;
        public byte Group;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        private UInt16[] _TimeZones;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        private byte[] _PIN2;

        public string Name
        {
            get { return GetText(this._Name); }
            set { this._Name = SetText(value, 24); }
        }

        public string Password
        {
            get { return GetText(this._Password); }
            set { this._Password = SetText(value, 8); }
        }

        /// <summary>
        /// 工号(文本)
        /// </summary>
        public string PIN2
        {
            get { return GetText(this._PIN2); }
            set { this._PIN2 = SetText(value, 24); }
        }

        /// <summary>
        /// 时间段(4个)
        /// </summary>
        public UInt16[] TimeZones
        {
            // The getter hands out the stored array itself, so changing its elements changes this
            // record. The setter copies up to 4 values and zero-fills the rest.
            get { return this._TimeZones; }
            set
            {
                this._TimeZones = new UInt16[4];
                if (null != value)
                {
                    Array.Copy(value, this._TimeZones, value.Length > 4 ? 4 : value.Length);
                }
            }
        }

        /// <summary>
        /// 文本到第一个0字节为止
        /// </summary>
        private static string GetText(byte[] bytes)
        {
            if (null == bytes)
            {
                return "";
            }
            string temp = Encoding.Default.GetString(bytes);
            // A field filled to its last byte has no zero, so the whole decoded text comes back;
            // an 8-character password reads back as all 8.
            int nullstopindex = temp.IndexOf('\0');
            return nullstopindex >= 0 ? temp.Substring(0, nullstopindex) : temp;
        }

        /// <summary>
        /// 文本写入定长字节, 超长截断
        /// </summary>
        private static byte[] SetText(string value, int size)
        {
            byte[] bytes = new byte[size];
            if (!string.IsNullOrEmpty(value))
            {
                byte[] source = Encoding.Default.GetBytes(value);
                // Cutting is by bytes, so a multi-byte character at the limit can be split; null
                // or empty input gives all zeros.
                Array.Copy(source, 0, bytes, 0, source.Length > size ? size : source.Length);
            }
            return bytes;
        }
    }
}
