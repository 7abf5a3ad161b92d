/*
 * Copies structs to and from byte arrays through a block of unmanaged memory Marshal.SizeOf bytes
 * long, so the bytes follow the struct's marshalled layout, not its managed one. Struct2Bytes
 * writes one struct, and Bytes2StructList reads back-to-back records of that size. Both free the
 * block in a finally.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// 结构体与字节流的转换(按结构体的内存布局)
    /// </summary>
    public class StructureHelper
    {
        /// <summary>
        /// 结构体转换为字节流
        /// </summary>
        public static byte[] Struct2Bytes<T>(T structure)
        {
            int size = Marshal.SizeOf(typeof(T));
            byte[] bytes = new byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                // 未赋值(null)的定长数组不写入内存, 先清零
                Marshal.Copy(bytes, 0, ptr, size);
                // false is passed because the block holds only the zeros just copied in, so there
                // is no old marshalled content to free.
                Marshal.StructureToPtr(structure, ptr, false);
                Marshal.Copy(ptr, bytes, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            return bytes;
        }

        /// <summary>
        /// 字节流转换为结构体列表; 末尾不足一个结构体长度的数据被忽略
        /// </summary>
        public static List<T> Bytes2StructList<T>(byte[] bytes)
        {
            List<T> list = new List<T>();
            // A null array gives an empty list, as does any array shorter than one record.
            if (bytes == null)
            {
                return list;
            }
            int size = Marshal.SizeOf(typeof(T));
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                // One buffer is reused for every record. With a size of 8 and 20 bytes, records
                // start at 0 and 8, and pos 16 fails 16 + 8 <= 20, so the last 4 bytes are
                // dropped.
                for (int pos = 0; pos + size <= bytes.Length; pos += size)
                {
                    Marshal.Copy(bytes, pos, ptr, size);
                    list.Add((T)Marshal.PtrToStructure(ptr, typeof(T)));
                }
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            return list;
        }
    }
}
