/*
 * Converts U-disk file records between byte arrays and lists of fixed-layout structs. Reading is
 * delegated to the Utils helper. Writing serializes each struct and places it at offset index ×
 * Marshal.SizeOf(T).
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace OBMEVAN.MachinesManager.UDisk
{
    /// <summary>
    /// U盘文件中的结构体记录与字节流的转换
    /// </summary>
    public class StructureHelper
    {
        /// <summary>
        /// 字节流开头转换为一个结构体; 长度不足时返回默认值
        /// </summary>
        public static T Bytes2Struct<T>(byte[] bytes)
        {
            List<T> list = Bytes2StructList<T>(bytes);
            // When the bytes yield no record, default(T) is returned instead of throwing.
            return list.Count > 0 ? list[0] : default(T);
        }

        /// <summary>
        /// 字节流转换为结构体列表
        /// </summary>
        public static List<T> Bytes2StructList<T>(byte[] bytes)
        {
            return OBMEVAN.Utils.StructureHelper.Bytes2StructList<T>(bytes);
        }

        /// <summary>
        /// 结构体列表依次转换为字节流
        /// </summary>
        public static byte[] Struct2Bytes<T>(List<T> list)
        {
            int size = Marshal.SizeOf(typeof(T));
            // An empty list gives an empty array. For example, three records of 256 bytes each
            // give 768 bytes.
            byte[] bytes = new byte[size * list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                // Record i starts at i × size, so the records lie back to back with no gaps.
                Array.Copy(OBMEVAN.Utils.StructureHelper.Struct2Bytes<T>(list[i]), 0, bytes, i * size, size);
            }
            return bytes;
        }
    }
}
