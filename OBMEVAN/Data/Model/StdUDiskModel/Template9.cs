/*
 * Mirrors one fixed 608-byte 9.0 template record: 2+2+1+1 header bytes plus a 602-byte area, with
 * Pack = 1 preventing padding.
 */
using System;
using System.Runtime.InteropServices;
namespace OBMEVAN.Data.Model.StdUDiskModel
{
    /// <summary>
    /// 9.0指纹模板记录(template.dat), 608字节: 模板区固定602字节, Size为其中有效长度
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Template9
    {
        private UInt16 _Size;
        public UInt16 PIN;
        public byte FingerID;
        public byte Valid;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 602)]
        private byte[] _Template;

        public UInt16 Size
        {
            get { return this._Size; }
            set { this._Size = value; }
        }

        /// <summary>
        /// 模板区(602字节); 赋值时同时记下有效长度Size, 超长截断
        /// </summary>
        public byte[] Template
        {
            get { return this._Template; }
            set
            {
                this._Template = new byte[602];
                // Size is reset first, so null gives Size 0, and 700 input bytes give Size 602
                // with the tail dropped. A later set of Size is not checked against the data.
                this._Size = 0;
                if (null != value)
                {
                    this._Size = (UInt16)(value.Length > 602 ? 602 : value.Length);
                    Array.Copy(value, this._Template, this._Size);
                }
            }
        }
    }
}
