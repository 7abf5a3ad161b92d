using System;
using System.Globalization;
using UserControls;

namespace Utils
{
    /// <summary>
    /// Turns dates into "yyyy-MM-dd" / "yyyy-MM-dd HH:mm" text and back, in the Persian calendar
    /// for Type_IR and in the Gregorian calendar for every other mode.
    /// </summary>
    public static class CalendarTrans
    {
        private static readonly PersianCalendar m_persian = new PersianCalendar();

        public static string GetDateStr(CalendarType type, DateTime date)
        {
            if (type == CalendarType.Type_IR)
            {
                return string.Format("{0:0000}-{1:00}-{2:00}", m_persian.GetYear(date), m_persian.GetMonth(date), m_persian.GetDayOfMonth(date));
            }
            return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public static string GetDateTimeStr(CalendarType type, DateTime date)
        {
            return GetDateStr(type, date) + " " + date.ToString("HH:mm", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads "yyyy-MM-dd"; on failure date is DateTime.Now and false is returned.
        /// </summary>
        public static bool ParseDate(CalendarType type, string text, out DateTime date)
        {
            return Parse(type, text, 3, out date);
        }

        /// <summary>
        /// Reads "yyyy-MM-dd HH:mm"; on failure date is DateTime.Now and false is returned.
        /// </summary>
        public static bool ParseDateTime(CalendarType type, string text, out DateTime date)
        {
            return Parse(type, text, 5, out date);
        }

        private static bool Parse(CalendarType type, string text, int count, out DateTime date)
        {
            date = DateTime.Now;
            if (string.IsNullOrEmpty(text))
                return false;
            string[] parts = text.Split(new char[] { '-', ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != count)
                return false;
            int[] values = new int[5];
            for (int i = 0; i < count; i++)
            {
                if (!int.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out values[i]))
                    return false;
            }
            try
            {
                if (type == CalendarType.Type_IR)
                    date = m_persian.ToDateTime(values[0], values[1], values[2], values[3], values[4], 0, 0);
                else
                    date = new DateTime(values[0], values[1], values[2], values[3], values[4], 0);
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                date = DateTime.Now;
                return false;
            }
        }
    }
}
