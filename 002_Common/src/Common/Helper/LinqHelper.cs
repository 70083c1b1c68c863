/*
 * Builds DATETIME'...' literal strings from dates, zero-padding the date parts. The string
 * overload parses its input and then reuses the short form.
 */
using System;

namespace Common.Helper
{
    public class LinqHelper
    {

        public static string GetShortDataTime(DateTime date)
        {
            string _result = string.Empty;
            // Prefixing "0000" and keeping the last 4 or 2 characters pads on the left: month 3
            // becomes "00003", then "03", and year 987 becomes "0987".
            string _year = "0000" + date.Year;
            string _month = "0000" + date.Month;
            string _day = "0000" + date.Day;

            _result = "DATETIME'" + _year.Substring(_year.Length - 4, 4) + "-" + _month.Substring(_month.Length - 2, 2) + "-" + _day.Substring(_day.Length - 2, 2) + " 00:00:00'";
            return _result;

        }

        public static string GetShortDataTime(string miladiDateString)
        {
            // DateTime.Parse uses the current culture and throws FormatException for text it
            // cannot parse.
            DateTime _date = DateTime.Parse(miladiDateString);
            string _result = GetShortDataTime(_date);
            return _result;
        }


        public static string GetLongDataTime(DateTime date)
        {
            string _result = string.Empty;
            string _year = "0000" + date.Year;
            string _month = "0000" + date.Month;
            string _day = "0000" + date.Day;

            // The time parts are written without padding, so 9 hours, 5 minutes and 7 seconds give
            // "9:5:7".
            _result = "DATETIME'" + _year.Substring(_year.Length - 4, 4) + "-" + _month.Substring(_month.Length - 2, 2) + "-" + _day.Substring(_day.Length - 2, 2) + String.Format(" {0}:{1}:{2}'", date.Hour, date.Minute, date.Second);
            return _result;
        }

    }
}
