/*
 * Turns a device's raw table buffer into records. GetDataBuffer cuts the buffer at its first zero
 * byte and, for face-template tables, drops spaces that sit just before a line break or at the
 * end, using IsBlankBeforeBreak to look ahead. InitModel takes one comma-separated header line and
 * one record line and writes each value into the model's public property of the same name.
 * ConvertValue turns each value's text into the property's type, and values it cannot convert are
 * skipped instead of thrown.
 */
using System;
using System.Text;
using System.Reflection;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// 设备数据(PullSDK 表数据)转换
    /// 设备返回的表数据为文本: 第一行为逗号分隔的字段名, 其后每行一条记录, 以 \0 结束
    /// </summary>
    public class DataConvert
    {
        /// <summary>
        /// 取出设备返回缓冲区中的有效数据(到第一个 \0 为止)
        /// </summary>
        /// <param name="buffer">设备返回的缓冲区</param>
        /// <param name="isFace">是否面部模板表: 面部模板值后可带空格, 在换行前去掉</param>
        /// <param name="lineBreak">记录分隔符</param>
        /// <returns>有效数据</returns>
        public static byte[] GetDataBuffer(byte[] buffer, bool isFace, string lineBreak)
        {
            if (buffer == null)
            {
                return new byte[0];
            }
            int length = Array.IndexOf(buffer, (byte)0);
            if (length < 0)
            {
                length = buffer.Length;
            }
            byte[] data = new byte[length];
            Array.Copy(buffer, data, length);
            if (isFace && length > 0)
            {
                // A null lineBreak throws ArgumentNullException here, but only when isFace is true
                // and the data is not empty.
                byte[] brk = Encoding.Default.GetBytes(lineBreak);
                byte[] ret = new byte[length];
                int pos = 0;
                for (int i = 0; i < length; i++)
                {
                    // With lineBreak "\r\n", "ab  \r\nc" becomes "ab\r\nc": both spaces see only
                    // spaces up to the break. The space in "a b" sees 'b' next and is kept.
                    if (data[i] == ' ' && IsBlankBeforeBreak(data, i, brk))
                    {
                        continue;
                    }
                    ret[pos++] = data[i];
                }
                data = new byte[pos];
                Array.Copy(ret, data, pos);
            }
            return data;
        }

        /// <summary>
        /// 从 index 起只有空格, 直到换行或数据结束
        /// </summary>
        private static bool IsBlankBeforeBreak(byte[] data, int index, byte[] brk)
        {
            int i = index;
            while (i < data.Length && data[i] == ' ')
            {
                i++;
            }
            // Spaces running to the end of the data count as being before a break. An empty break
            // sequence skips the loop, so then every space is dropped. A break cut off by the end
            // of the data does not match.
            if (i >= data.Length)
            {
                return true;
            }
            for (int j = 0; j < brk.Length; j++)
            {
                if (i + j >= data.Length || data[i + j] != brk[j])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 用一行记录填充模型: 按字段名(不区分大小写)给同名属性赋值
        /// </summary>
        /// <param name="model">模型</param>
        /// <param name="header">字段名行, 逗号分隔</param>
        /// <param name="row">记录行, 逗号分隔</param>
        public static void InitModel(object model, string header, string row)
        {
            if (model == null || string.IsNullOrEmpty(header) || row == null)
            {
                return;
            }
            string[] names = header.Split(',');
            string[] values = row.Split(',');
            Type type = model.GetType();
            // Fields are paired by position up to the shorter of the two lines. Values are split
            // on every comma with no quoting, and extra names or values are ignored.
            for (int i = 0; i < names.Length && i < values.Length; i++)
            {
                PropertyInfo pi = type.GetProperty(names[i].Trim(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (pi == null || !pi.CanWrite)
                {
                    continue;
                }
                object value = ConvertValue(values[i], pi.PropertyType);
                // A null result leaves the property's current value in place, so an empty or
                // unconvertible field never clears a value set earlier.
                if (value != null)
                {
                    pi.SetValue(model, value, null);
                }
            }
        }

        /// <summary>
        /// 文本转换为属性类型; 不能转换时返回 null
        /// </summary>
        private static object ConvertValue(string text, Type type)
        {
            if (type == typeof(string))
            {
                // Strings come back untrimmed and may be empty. Every other type is trimmed first,
                // and empty text gives null.
                return text;
            }
            Type baseType = Nullable.GetUnderlyingType(type) ?? type;
            text = text.Trim();
            if (text.Length == 0)
            {
                return null;
            }
            try
            {
                if (baseType.IsEnum)
                {
                    long number;
                    if (long.TryParse(text, out number))
                    {
                        // Numeric text maps straight to that number even if no member has it.
                        // Otherwise the member name is matched ignoring case.
                        return Enum.ToObject(baseType, number);
                    }
                    return Enum.Parse(baseType, text, true);
                }
                if (baseType == typeof(bool))
                {
                    // Any other text, such as "0" or "yes", gives false, and "TRUE" counts as
                    // true.
                    return text == "1" || text.ToLower() == "true";
                }
                return Convert.ChangeType(text, baseType);
            }
            catch
            {
                return null;
            }
        }
    }
}
