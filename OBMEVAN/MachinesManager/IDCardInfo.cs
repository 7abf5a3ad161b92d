using System;
using System.Runtime.InteropServices;
using System.Text;

namespace OBMEVAN.MachinesManager
{
    /// <summary>
    /// 身份证文字信息, laid out as the reader's wz.txt: 256 bytes of UCS-2 (little-endian) text in fixed-width
    /// fields padded with spaces. Sex and Nation are codes ("1" male, "2" female; Nation "01".."56", see
    /// IDReader.GetMinZuText); dates are yyyyMMdd.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IDCardInfo
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        private byte[] _Name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        private byte[] _Sex;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        private byte[] _Nation;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        private byte[] _Birthday;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 70)]
        private byte[] _Address;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
        private byte[] _IDNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        private byte[] _Department;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        private byte[] _StartDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        private byte[] _EndDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
        private byte[] _Reserve;

        /// <summary>
        /// 姓名
        /// </summary>
        public string Name { get { return Text(_Name); } }

        /// <summary>
        /// 性别代码
        /// </summary>
        public string Sex { get { return Text(_Sex); } }

        /// <summary>
        /// 民族代码
        /// </summary>
        public string Nation { get { return Text(_Nation); } }

        /// <summary>
        /// 出生日期
        /// </summary>
        public string Birthday { get { return Text(_Birthday); } }

        /// <summary>
        /// 住址
        /// </summary>
        public string Address { get { return Text(_Address); } }

        /// <summary>
        /// 公民身份号码
        /// </summary>
        public string IDNumber { get { return Text(_IDNumber); } }

        /// <summary>
        /// 签发机关
        /// </summary>
        public string Department { get { return Text(_Department); } }

        /// <summary>
        /// 有效期起始日期
        /// </summary>
        public string StartDate { get { return Text(_StartDate); } }

        /// <summary>
        /// 有效期截止日期(或"长期")
        /// </summary>
        public string EndDate { get { return Text(_EndDate); } }

        /// <summary>
        /// An empty struct (no card read) gives "".
        /// </summary>
        private static string Text(byte[] field)
        {
            if (null == field)
                return "";
            return Encoding.Unicode.GetString(field).TrimEnd(' ', '\0');
        }
    }
}
