/*
 * Formats optional DateTime values as Persian-calendar strings, returning an empty string for null
 * or unconvertible dates.
 */
using System;
using System.Globalization;

namespace Common.sec
{
    public class DateTimeHelper
    {

        public static string getStrPerisanDate(DateTime? date)
        {
            PersianCalendar calendar = new PersianCalendar();
            string result = string.Empty;
            if (date.HasValue)
            {
                try
                {
                    string persianYear = calendar.GetYear(date ?? DateTime.Now).ToString();
                    string persianMonth = calendar.GetMonth(date ?? DateTime.Now).ToString();
                    string persianDay = calendar.GetDayOfMonth(date ?? DateTime.Now).ToString();
                    // The {1:00} format has no effect on strings, so single-digit months and days
                    // are padded here by hand; for example, month 7 becomes 07.
                    if (persianMonth.Length == 1)
                        persianMonth = "0" + persianMonth;
                    if (persianDay.Length == 1)
                        persianDay = "0" + persianDay;
                    result = string.Format("{0}/{1:00}/{2:00}", persianYear, persianMonth, persianDay);
                }
                catch
                {
                    // PersianCalendar rejects dates outside its supported range with an exception,
                    // and such dates yield an empty string instead.
                    result = string.Empty;
                }
            }
            return result;
        }

        public static string getStrPersianDateTime(DateTime? dateTime)
        {

            string strDateTime = "";
            // only when dateTime has a value
            if (dateTime.HasValue)
            {
                string persianDate = getStrPerisanDate(dateTime);
                // Time parts are comma-separated and unpadded, so 09:05:03 becomes 9,5,3 and the
                // whole result reads like yyyy/MM/dd:9,5,3.
                string time = dateTime.Value.Hour + "," + dateTime.Value.Minute + "," + dateTime.Value.Second;
                strDateTime = persianDate + ":" + time;
            }
            return strDateTime;
        }








    }
}
