/*
 * Converts one variable-length 10.0 fingerprint record between bytes and fields. The constructor
 * splits a 6-byte header from the template data. ToByteArray rebuilds the same layout, with Size
 * recomputed from Template.
 */
using System;
namespace OBMEVAN.Data.Model.StdUDiskModel
{
    /// <summary>
    /// 10.0指纹模板记录(template.fp10.1), 变长:
    /// Size(UInt16, 整条记录长度) + PIN(UInt16) + FingerID + Valid + 模板数据
    /// </summary>
    public class Template10
    {
        private const int HeadSize = 6;

        public byte FingerID;
        public byte Valid;
        public UInt16 PIN;
        public byte[] Template;

        public Template10()
        {
        }

        /// <summary>
        /// 由一条记录的字节构造
        /// </summary>
        public Template10(byte[] data)
        {
            // Example: a 20-byte array whose first two bytes read 26 is clamped to size 20 and
            // gives a 14-byte Template. A size of 6 or less gives an empty Template, and arrays
            // shorter than 6 bytes throw.
            int size = BitConverter.ToUInt16(data, 0);
            if (size > data.Length)
            {
                size = data.Length;
            }
            this.PIN = BitConverter.ToUInt16(data, 2);
            this.FingerID = data[4];
            this.Valid = data[5];
            this.Template = new byte[size > HeadSize ? size - HeadSize : 0];
            Array.Copy(data, HeadSize, this.Template, 0, this.Template.Length);
        }

        /// <summary>
        /// 整条记录长度
        /// </summary>
        public UInt16 Size
        {
            // Never stored: always 6 plus the template length, so a missing Template yields 6.
            get { return (UInt16)(HeadSize + (null == this.Template ? 0 : this.Template.Length)); }
        }

        public byte[] ToByteArray()
        {
            byte[] data = new byte[this.Size];
            // BitConverter uses the machine's byte order, the same one the constructor reads with,
            // so a record written here parses back unchanged.
            Array.Copy(BitConverter.GetBytes(this.Size), 0, data, 0, 2);
            Array.Copy(BitConverter.GetBytes(this.PIN), 0, data, 2, 2);
            data[4] = this.FingerID;
            data[5] = this.Valid;
            if (null != this.Template)
            {
                Array.Copy(this.Template, 0, data, HeadSize, this.Template.Length);
            }
            return data;
        }
    }
}
