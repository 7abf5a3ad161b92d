/*
 * Mirrors one fixed-size user record so it can be marshalled byte for byte. With Pack = 1 there is
 * no padding, so the record is 2+1+5+8+5+1+2+4 = 28 bytes. The password, name and card bytes are
 * private arrays reached through properties that convert them to strings or a number.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
namespace OBMEVAN.Data.Model.StdUDiskModel
{
    /// <summary>
    /// 参照《标准接口U盘 V2.0》文档定义
    /// U盘接口都是以BigEndian（网络显示格式，高位在前，低位在后）方式排列，COM接口为LittleEndian（intel显示格式，低位在前，高位在后）方式排列
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UserBW
    {
        public UInt16 PIN;
        public byte Privilege;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        private byte[] _Password;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        private byte[] _Name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        private byte[] _Card;
        public Byte Group;
        public UInt16 TimeZones;
        public UInt32 PIN2;

        public string Name
        {
            get
            {
                int nullstopindex = 0;
                // Decodes all 8 bytes with the system default encoding and cuts at the first NUL,
                // so "Tom" padded with five zero bytes reads back as "Tom".
                string temp = Encoding.Default.GetString(this._Name);
                nullstopindex = temp.IndexOf('\0');
                if (nullstopindex >= 0)
                {
                    temp = temp.Substring(0, nullstopindex);
                }
                return temp.Replace("\0", "");
            }
            set
            {
                // A fresh zeroed buffer means short values are NUL-padded and null or empty leaves
                // all zeros. Encodings longer than 8 bytes are cut, which may split a multi-byte
                // character.
                this._Name = new byte[8];
                if (!string.IsNullOrEmpty(value))
                {
                    byte[] source = Encoding.Default.GetBytes(value);
                    Array.Copy(source, 0, _Name, 0, source.Length > 8 ? 8 : source.Length);
                }
            }
        }

        public string Password
        {
            get
            {
                int nullstopindex = 0;
                string temp = Encoding.Default.GetString(this._Password);
                nullstopindex = temp.IndexOf('\0');
                if (nullstopindex >= 0)
                {
                    temp = temp.Substring(0, nullstopindex);
                }
                return temp.Replace("\0", "");
            }
            set
            {
                // Works like Name with 5 bytes: "1234" gets one trailing NUL, and "1234567" keeps
                // only "12345".
                this._Password = new byte[5];
                if (!string.IsNullOrEmpty(value))
                {
                    byte[] source = Encoding.Default.GetBytes(value);
                    Array.Copy(source, 0, _Password, 0, source.Length > 5 ? 5 : source.Length);
                }
            }
        }

        public UInt32 CardNo
        {
            // Reads only card bytes 0 to 3 in machine byte order and ignores byte 4.
            get { return BitConverter.ToUInt32(this._Card, 0); }
            set
            {
                // On a little-endian machine the value 0x01020304 is stored as 04 03 02 01 00,
                // with the fifth byte left zero.
                this._Card = new byte[5];
                byte[] temp = BitConverter.GetBytes(value);
                Array.Copy(temp, 0, this._Card, 0, temp.Length);
            }
        }

    }

}
