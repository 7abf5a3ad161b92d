/*
 * Writes and reads a simple binary layout in a caller-owned byte array: 32-bit integers in
 * big-endian order, and strings or byte blocks that may carry a 4-byte big-endian length prefix.
 * Each App method checks that the whole item fits before copying, writes at pot and moves pot past
 * what it wrote, so calls can be chained to build a record field by field. The Get methods walk
 * the same layout back with the same cursor, so fields must be read in the order they were
 * written. Every method catches exceptions and reports failure as false or as a default value
 * instead of throwing.
 */
using System;
namespace ZenneNix
{
    public class DataConvertHelper
    {
        /// <summary>
        /// Writes info as four big-endian bytes at pot; for example 258 becomes 00 00 01 02. On a
        /// null buffer or when fewer than four bytes remain from pot, nothing is written, pot stays
        /// as it was and the result is false.
        /// </summary>
        public static bool AppInt(ref byte[] dataBuffer, ref int pot, int info)
        {
            try
            {
                if (!(dataBuffer == null || dataBuffer.Length < pot + 4))
                {
                    // HostToNetworkOrder followed by BitConverter.GetBytes gives big-endian bytes
                    // whatever the machine's own byte order, which is what NetworkToHostOrder in
                    // GetInt undoes.
                    Array.Copy(BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder(info)), 0, dataBuffer, pot, 4);
                    pot += 4;
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Writes the string as a big-endian byte count followed by its bytes in enc. Null and
        /// empty strings both become a bare zero count, which GetString reads back as string.Empty
        /// with a false result. The whole item must fit from pot or nothing is written.
        /// </summary>
        public static bool AppString(ref byte[] dataBuffer, ref int pot, string info, System.Text.Encoding enc)
        {
            try
            {
                if (string.IsNullOrEmpty(info))
                {
                    if (dataBuffer != null && dataBuffer.Length >= pot + 4)
                    {
                        Array.Copy(BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder(0)), 0, dataBuffer, pot, 4);
                        pot += 4;
                        return true;
                    }
                    return false;
                }
                else
                {
                    // The prefix and the space check use the encoded byte count, not the character
                    // count; for example "héllo" in UTF-8 needs 4 + 6 bytes, because é takes two.
                    int len = enc.GetByteCount(info);
                    if (dataBuffer != null && dataBuffer.Length >= pot + 4 + len)
                    {
                        Array.Copy(BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder(len)), 0, dataBuffer, pot, 4);
                        pot += 4;
                        Array.Copy(enc.GetBytes(info), 0, dataBuffer, pot, len);
                        pot += len;
                        return true;
                    }
                    return false;
                }
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Shortcut that always writes the length prefix.
        /// </summary>
        public static bool AppBytes(ref byte[] dataBuffer, ref int pot, byte[] sourceData)
        {
            return AppBytes(ref dataBuffer, ref pot, sourceData, true);
        }
        /// <summary>
        /// With isAppLen, writes a 4-byte big-endian length and then the bytes; without it, writes
        /// the raw bytes only, so the reader must learn the length some other way. A null or empty
        /// source becomes a zero length when isAppLen is set; when it is not, nothing is written
        /// and the result is false.
        /// </summary>
        public static bool AppBytes(ref byte[] dataBuffer, ref int pot, byte[] sourceData, bool isAppLen)
        {
            try
            {
                if (dataBuffer != null)
                {
                    if (sourceData != null && sourceData.Length > 0)
                    {
                        // Space is checked for prefix and data together, so a prefix is never
                        // written without room for its data.
                        if (isAppLen && dataBuffer != null && dataBuffer.Length >= pot + 4 + sourceData.Length)
                        {
                            Array.Copy(BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder(sourceData.Length)), 0, dataBuffer, pot, 4);
                            pot += 4;
                            Array.Copy(sourceData, 0, dataBuffer, pot, sourceData.Length);
                            pot += sourceData.Length;
                            return true;
                        }
                        else if (!isAppLen && dataBuffer != null && dataBuffer.Length >= pot + sourceData.Length)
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
                            Array.Copy(BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder(0)), 0, dataBuffer, pot, 4);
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
        /// Shortcut that always writes the length prefix.
        /// </summary>
        public static bool AppBytes(ref byte[] dataBuffer, ref int pot, byte[] sourceData, int startIndex, int len)
        {
            return AppBytes(ref dataBuffer, ref pot, sourceData, startIndex, len, true);
        }
        /// <summary>
        /// Like the overload above but takes len bytes from sourceData starting at startIndex. The
        /// size test compares len only with the source's total length; a null source or one shorter
        /// than len writes a zero length prefix when isAppLen is set and reports true. If
        /// startIndex plus len runs past the source, Array.Copy throws after the prefix is written
        /// and pot moved, and the catch returns false.
        /// </summary>
        public static bool AppBytes(ref byte[] dataBuffer, ref int pot, byte[] sourceData, int startIndex, int len, bool isAppLen)
        {
            try
            {
                if (dataBuffer != null)
                {
                    if (sourceData != null && sourceData.Length >= len)
                    {
                        if (isAppLen && dataBuffer != null && dataBuffer.Length >= pot + 4 + len)
                        {
                            Array.Copy(BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder(len)), 0, dataBuffer, pot, 4);
                            pot += 4;
                            Array.Copy(sourceData, startIndex, dataBuffer, pot, len);
                            pot += len;
                            return true;
                        }
                        else if (!isAppLen && dataBuffer != null && dataBuffer.Length >= pot + len)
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
                            Array.Copy(BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder(0)), 0, dataBuffer, pot, 4);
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
        /// Reads four bytes at pot as a big-endian int and moves pot past them. When the read
        /// fails, info is -1 and pot is left unchanged.
        /// </summary>
        public static bool GetInt(ref byte[] dataBuffer, ref int pot, out int info)
        {
            info = -1;
            try
            {
                if (!(dataBuffer == null || dataBuffer.Length < pot + 4))
                {
                    byte[] temp = new byte[4];
                    Array.Copy(dataBuffer, pot, temp, 0, 4);
                    pot += 4;
                    info = BitConverter.ToInt32(temp, 0);
                    info = System.Net.IPAddress.NetworkToHostOrder(info);
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Returns -1 on failure, which cannot be told apart from a stored -1; use the bool
        /// overload when that matters.
        /// </summary>
        public static int GetInt(ref byte[] dataBuffer, ref int pot)
        {
            int info = -1;
            GetInt(ref dataBuffer, ref pot, out info);
            return info;
        }


        /// <summary>
        /// Sums the buffer as consecutive big-endian ints from offset 0 until fewer than four bytes
        /// remain, so 1 to 3 trailing bytes are ignored; for example a 9-byte buffer adds two ints.
        /// A null or shorter buffer gives 0.
        /// </summary>
        public static int GetCheckAdd(byte[] dataBuffer)
        {
            int info = 0;
            int pot = 0;
            int temp = 0;
            if (dataBuffer != null)
            {
                while (GetInt(ref dataBuffer, ref pot, out temp))
                {
                    info += temp;
                }
            }

            return info;
        }
        /// <summary>
        /// Reads a length prefix and then that many bytes decoded with enc. A zero or negative
        /// length returns false with info empty and pot already past the prefix; a length longer
        /// than what remains also returns false with pot at that point.
        /// </summary>
        public static bool GetString(ref byte[] dataBuffer, ref int pot, out string info, System.Text.Encoding enc)
        {
            info = string.Empty;
            try
            {
                int sublen = 0;
                if (GetInt(ref dataBuffer, ref pot, out sublen) && sublen > 0)
                {
                    if (dataBuffer.Length >= (pot + sublen))
                    {
                        info = enc.GetString(dataBuffer, pot, sublen);
                        pot += sublen;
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
        /// Returns string.Empty when the read fails.
        /// </summary>
        public static string GetString(ref byte[] dataBuffer, ref int pot, System.Text.Encoding enc)
        {
            string info = string.Empty;
            GetString(ref dataBuffer, ref pot, out info, enc);
            return info;
        }

        /// <summary>
        /// Reads a length-prefixed byte block into a new array; info stays null on any failure.
        /// </summary>
        public static bool GetBytes(ref byte[] dataBuffer, ref int pot, out byte[] info)
        {
            info = null;
            try
            {
                int sublen = 0;
                // Like GetString, this compares the length with the remaining buffer. A length
                // that is too large returns false, leaving pot just past the prefix.
                if (GetInt(ref dataBuffer, ref pot, out sublen) && sublen > 0 && dataBuffer.Length - pot >= sublen)
                {
                    info = new byte[sublen];
                    Array.Copy(dataBuffer, pot, info, 0, sublen);
                    pot += sublen;
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Returns null when the read fails.
        /// </summary>
        public static byte[] GetBytes(ref byte[] dataBuffer, ref int pot)
        {
            byte[] info = null;
            GetBytes(ref dataBuffer, ref pot, out info);
            return info;
        }
    }

}
