/*
 * Mirrors one fixed-size face record byte for byte. Pack = 1 removes padding, so 16 header bytes
 * plus the 2560-byte Face area give 2576.
 */
using System;
using System.Runtime.InteropServices;
namespace OBMEVAN.Data.Model.StdUDiskModel
{
    /// <summary>
    /// 面部模板记录(ssrface.dat), 2576字节: 模板区固定2560字节
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FaceTemp
    {
        public UInt16 Size;
        public UInt16 PIN;
        public byte FaceID;
        public byte Valid;
        public UInt16 Reserve;
        public UInt32 ActiveTime;
        public UInt32 VfCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2560)]
        private byte[] _Face;

        /// <summary>
        /// 模板区(2560字节), 不足补0, 超长截断
        /// </summary>
        public byte[] Face
        {
            get { return this._Face; }
            set
            {
                // Allocates a fresh 2560-byte array on every set: 1000 input bytes fill the first
                // 1000 and leave 1560 zeros, and null leaves all zeros.
                this._Face = new byte[2560];
                if (null != value)
                {
                    Array.Copy(value, this._Face, value.Length > 2560 ? 2560 : value.Length);
                }
            }
        }
    }
}
