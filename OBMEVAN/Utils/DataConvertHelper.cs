/*
 * Writes and reads a simple binary layout inside a byte array that the caller supplies. Integers
 * are 32 bits in network (big-endian) byte order, and strings and byte blocks are a 4-byte length
 * prefix followed by the payload. Each method takes a ref cursor, pot. Writers move it only after
 * a successful copy. Readers move it past the 4-byte prefix even when the payload after it is then
 * rejected. Failures come back as false, -1, null or an empty string instead of exceptions,
 * because every body ends in a catch-all. Readers must be called in the same order the writers
 * were, because the layout carries no field tags.
 */
using System;
using System.Text;
using System.Net;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// 数据转换的帮助函数集
    /// </summary>
    public class DataConvertHelper
    {
        /// <summary>
        /// 向字节流中添加整数
        /// </summary>
        /// <param name="dataBuffer">源字节流</param>
        /// <param name="pot">当前位置，执行完添加操作后，该值将会加上写入的长度</param>
        /// <param name="info">源数据</param>
        /// <returns>操作成功标志</returns>
        public static bool AppInt(ref byte[] dataBuffer, ref int pot, Int32 info)
        {
            try
            {
                // The caller must size the buffer in advance; this check never grows it. For
                // example, an 8-byte buffer accepts pot 4 (bytes 4 to 7), but pot 5 returns false
                // and leaves pot at 5.
                if (dataBuffer != null && dataBuffer.Length >= pot + 4)
                {
                    // HostToNetworkOrder followed by BitConverter.GetBytes gives big-endian bytes
                    // on any host. For example, 258 is written as 00 00 01 02.
                    Array.Copy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(info)), 0, dataBuffer, pot, 4);
                    pot += 4;
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 向字节流中添加字符串
        /// </summary>
        /// <param name="dataBuffer">源字节流</param>
        /// <param name="pot">当前位置，执行完添加操作后，该值将会加上写入的长度</param>
        /// <param name="info">源数据</param>
        /// <param name="enc">编码器</param>
        /// <returns>操作成功标志</returns>
        public static bool AppString(ref byte[] dataBuffer, ref int pot, string info, Encoding enc)
        {
            try
            {
                // A null or empty string is written as a bare zero prefix. GetString reads that
                // prefix back as string.Empty but returns false, because it accepts only a
                // positive length.
                if (string.IsNullOrEmpty(info))
                {
                    if (dataBuffer != null && dataBuffer.Length >= pot + 4)
                    {
                        Array.Copy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(0)), 0, dataBuffer, pot, 4);
                        pot += 4;
                        return true;
                    }
                    return false;
                }
                // The payload size depends on the encoding. For example, "AB" in UTF-8 is 2 bytes,
                // so the call needs pot + 6 bytes of room and leaves pot 6 further on.
                int length = enc.GetByteCount(info);
                if (dataBuffer != null && dataBuffer.Length >= pot + 4 + length)
                {
                    Array.Copy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(length)), 0, dataBuffer, pot, 4);
                    pot += 4;
                    // This copies exactly the byte count measured above, which relies on
                    // GetByteCount and GetBytes agreeing for the same string and encoding.
                    Array.Copy(enc.GetBytes(info), 0, dataBuffer, pot, length);
                    pot += length;
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the length prefix, by delegating to the overload that takes isAppLen with true.
        /// </summary>
        public static bool AppBytes(ref byte[] dataBuffer, ref int pot, byte[] sourceData)
        {
            return AppBytes(ref dataBuffer, ref pot, sourceData, true);
        }

        /// <summary>
        /// 向字节流中添加字节流
        /// </summary>
        /// <param name="dataBuffer">源字节流</param>
        /// <param name="pot">当前位置，执行完添加操作后，该值将会加上写入的长度</param>
        /// <param name="sourceData">添加的数据来源</param>
        /// <param name="isAppLen">是否添加长度属性</param>
        public static bool AppBytes(ref byte[] dataBuffer, ref int pot, byte[] sourceData, bool isAppLen)
        {
            try
            {
                if (dataBuffer != null)
                {
                    // A null or empty source goes to the else branch. With a prefix it writes a
                    // zero length and succeeds; without a prefix it writes nothing and returns
                    // false.
                    if (sourceData != null && sourceData.Length > 0)
                    {
                        // Room is needed for the prefix plus the data. For example, a 10-byte
                        // source at pot 0 needs a buffer of at least 14 bytes and leaves pot at
                        // 14.
                        if (isAppLen && dataBuffer != null && dataBuffer.Length >= pot + 4 + sourceData.Length)
                        {
                            Array.Copy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(sourceData.Length)), 0, dataBuffer, pot, 4);
                            pot += 4;
                            Array.Copy(sourceData, 0, dataBuffer, pot, sourceData.Length);
                            pot += sourceData.Length;
                            return true;
                        }
                        if (!isAppLen && dataBuffer != null && dataBuffer.Length >= pot + sourceData.Length)
                        {
                            Array.Copy(sourceData, 0, dataBuffer, pot, sourceData.Length);
                            pot += sourceData.Length;
                            return true;
                        }
                    }
                    else
                    {
                        if (isAppLen && dataBuffer != null && dataBuffer.Length >= pot + 4)
                        {
                            Array.Copy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(0)), 0, dataBuffer, pot, 4);
                            pot += 4;
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 向字节流中添加字节流
        /// </summary>
        /// <param name="dataBuffer">源字节流</param>
        /// <param name="pot">当前位置，执行完添加操作后，该值将会加上写入的长度</param>
        /// <param name="sourceData">添加的数据来源</param>
        /// <param name="startIndex">起始地址</param>
        /// <param name="len">长度</param>
        /// <returns>操作成功标志</returns>
        public static bool AppBytes(ref byte[] dataBuffer, ref int pot, byte[] sourceData, int startIndex, int len)
        {
            return AppBytes(ref dataBuffer, ref pot, sourceData, startIndex, len, true);
        }

        /// <summary>
        /// 向字节流中添加字节流
        /// </summary>
        /// <param name="dataBuffer">源字节流</param>
        /// <param name="pot">当前位置，执行完添加操作后，该值将会加上写入的长度</param>
        /// <param name="sourceData">添加的数据来源</param>
        /// <param name="startIndex">起始地址</param>
        /// <param name="len">长度</param>
        /// <param name="isAppLen">是否添加长度属性</param>
        /// <returns>操作成功标志</returns>
        public static bool AppBytes(ref byte[] dataBuffer, ref int pot, byte[] sourceData, int startIndex, int len, bool isAppLen)
        {
            try
            {
                if (dataBuffer != null)
                {
                    // A null source, or one shorter than len, falls to the else branch. There,
                    // with a prefix, it writes a zero length and still returns true.
                    if (sourceData != null && sourceData.Length >= len)
                    {
                        if (isAppLen && dataBuffer != null && dataBuffer.Length >= pot + 4 + len)
                        {
                            // The prefix records len, not the length of the source array, so a
                            // reader gets back only the copied range.
                            Array.Copy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(len)), 0, dataBuffer, pot, 4);
                            pot += 4;
                            Array.Copy(sourceData, startIndex, dataBuffer, pot, len);
                            pot += len;
                            return true;
                        }
                        if (!isAppLen && dataBuffer != null && dataBuffer.Length >= pot + len)
                        {
                            Array.Copy(sourceData, startIndex, dataBuffer, pot, len);
                            pot += len;
                            return true;
                        }
                    }
                    else
                    {
                        if (isAppLen && dataBuffer != null && dataBuffer.Length >= pot + 4)
                        {
                            Array.Copy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(0)), 0, dataBuffer, pot, 4);
                            pot += 4;
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 从字节流中获得整数
        /// </summary>
        /// <param name="dataBuffer">源字节流</param>
        /// <param name="pot">当前位置，执行完操作后，该值将会加上读取的长度</param>
        /// <param name="info">读取的整数值</param>
        /// <returns>操作成功标志</returns>
        public static bool GetInt(ref byte[] dataBuffer, ref int pot, out int info)
        {
            // info starts at -1, so the int-returning overload yields -1 on failure. That value
            // cannot be told apart from a stored -1; use this bool overload when -1 is a valid
            // value.
            info = -1;
            try
            {
                if (dataBuffer != null && dataBuffer.Length >= pot + 4)
                {
                    // Reverses AppInt. The bytes 00 00 01 02 are read in host order and then
                    // swapped by NetworkToHostOrder back to 258.
                    byte[] temp = new byte[4];
                    Array.Copy(dataBuffer, pot, temp, 0, 4);
                    pot += 4;
                    info = BitConverter.ToInt32(temp, 0);
                    info = IPAddress.NetworkToHostOrder(info);
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 从字节流中获得整数
        /// </summary>
        /// <param name="dataBuffer">源字节流</param>
        /// <param name="pot">当前位置，执行完操作后，该值将会加上读取的长度</param>
        /// <returns>读取的整数值</returns>
        public static int GetInt(ref byte[] dataBuffer, ref int pot)
        {
            // When fewer than 4 bytes remain, this returns -1 and leaves pot unchanged.
            int info = -1;
            GetInt(ref dataBuffer, ref pot, out info);
            return info;
        }

        /// <summary>
        /// 计算字节流的累加和（校验码）
        /// </summary>
        public static int GetCheckAdd(byte[] dataBuffer)
        {
            // Reads the array from offset 0 as consecutive big-endian integers and adds them until
            // fewer than 4 bytes are left, so 1 to 3 trailing bytes are ignored. For example, 00
            // 00 00 01 00 00 00 02 FF sums to 3.
            int ret = 0;
            int pot = 0;
            int tempData = 0;
            if (dataBuffer != null)
            {
                while (GetInt(ref dataBuffer, ref pot, out tempData))
                {
                    ret += tempData;
                }
            }
            return ret;
        }

        /// <summary>
        /// 从字节流中获得字符串
        /// </summary>
        /// <param name="dataBuffer">源字节流</param>
        /// <param name="pot">当前位置，执行完操作后，该值将会加上读取的长度</param>
        /// <param name="info">读取的字符串值</param>
        /// <param name="enc">编码器</param>
        /// <returns>操作成功标志</returns>
        public static bool GetString(ref byte[] dataBuffer, ref int pot, out string info, Encoding enc)
        {
            info = string.Empty;
            try
            {
                int length = 0;
                // A prefix of zero or less, or a length that runs past the end of the buffer,
                // returns false with info empty, but pot has already moved past the 4 prefix
                // bytes.
                if (GetInt(ref dataBuffer, ref pot, out length) && length > 0)
                {
                    if (dataBuffer.Length >= pot + length)
                    {
                        // A null enc throws here, and the catch turns that into false.
                        info = enc.GetString(dataBuffer, pot, length);
                        pot += length;
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 从字节流中获得字符串
        /// </summary>
        /// <param name="dataBuffer">源字节流</param>
        /// <param name="pot">当前位置，执行完操作后，该值将会加上读取的长度</param>
        /// <param name="enc">编码器</param>
        /// <returns>读取的字符串值</returns>
        public static string GetString(ref byte[] dataBuffer, ref int pot, Encoding enc)
        {
            // Returns string.Empty both for a failed read and for a stored empty string, so the
            // two cases look the same to the caller.
            string info = string.Empty;
            GetString(ref dataBuffer, ref pot, out info, enc);
            return info;
        }

        /// <summary>
        /// 从字节流中获得字节流
        /// </summary>
        /// <param name="dataBuffer">源字节流</param>
        /// <param name="pot">当前位置，执行完操作后，该值将会加上读取的长度</param>
        /// <param name="info">读取的字节流值</param>
        /// <returns>操作成功标志</returns>
        public static bool GetBytes(ref byte[] dataBuffer, ref int pot, out byte[] info)
        {
            info = null;
            try
            {
                int length = 0;
                // A zero length, or one longer than the rest of the buffer, returns false and null,
                // with pot already past the prefix.
                if (GetInt(ref dataBuffer, ref pot, out length) && length > 0 && dataBuffer.Length - pot >= length)
                {
                    // The payload goes into a new array of exactly length bytes, so later changes
                    // to dataBuffer do not affect the result.
                    info = new byte[length];
                    Array.Copy(dataBuffer, pot, info, 0, length);
                    pot += length;
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// 从字节流中获得字节流
        /// </summary>
        /// <param name="dataBuffer">源字节流</param>
        /// <param name="pot">当前位置，执行完操作后，该值将会加上读取的长度</param>
        /// <returns>读取的字节流值</returns>
        public static byte[] GetBytes(ref byte[] dataBuffer, ref int pot)
        {
            // Returns null on any failure, including a stored zero length.
            byte[] info = null;
            GetBytes(ref dataBuffer, ref pot, out info);
            return info;
        }
    }
}
