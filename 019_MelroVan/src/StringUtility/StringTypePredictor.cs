/*
 * Guesses the narrowest type a string can be parsed as and returns the parsed value along with it.
 * Parsers are tried in a fixed order (Int16, Int32, Int64, Double, then Boolean), and the first
 * success wins. A string that none of them accepts stays a String, and only null is rejected.
 */
using System;
using System.Globalization;

namespace MelroVan.StringUtility
{
    public class StringTypePredictor
    {
        /// <summary>
        /// Throws MelroVanException for null, which is the only input the three-argument overload
        /// refuses.
        /// </summary>
        public static Type GetType(string value)
        {
            Type type;
            object result;
            if (!GetType(value, out type, out result))
                throw new MelroVanException("Can not predict the type from string value.");
            return type;
        }

        public static bool GetType(string value, out Type type, out object result)
        {
            result = null;
            type = null;

            if (isNull(value))
                return false;

            // The order decides the result: "123" is Int16, while "40000" exceeds Int16's 32767
            // and becomes Int32. "1.5" fails every integer parse and becomes Double, and "true"
            // reaches the Boolean check.
            if (isInt16(value, out result))
                type = typeof(Int16);
            else if (isInt32(value, out result))
                type = typeof(Int32);
            else if (isInt64(value, out result))
                type = typeof(Int64);
            else if (isDouble(value, out result))
                type = typeof(Double);
            else if (isBool(value, out result))
                type = typeof(bool);
            else
            {
                // An empty or unparsable string ends here, so result is the original string.
                result = value;
                type = typeof(String);
            }

            return true;
        }

        private static bool isNull(string value)
        {
            return value == null;
        }

        private static bool isBool(string value, out object result)
        {
            bool re;
            bool ret = Boolean.TryParse(value, out re);
            result = re;
            return ret;
        }

        private static bool isDouble(string value, out object result)
        {
            double re;
            bool ret = Double.TryParse(value, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out re);
            result = re;
            return ret;
        }

        private static bool isInt64(string value, out object result)
        {
            long re;
            bool ret = Int64.TryParse(value, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out re);
            result = re;
            return ret;
        }

        private static bool isInt32(string value, out object result)
        {
            Int32 re;
            bool ret = Int32.TryParse(value, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out re);
            result = re;
            return ret;
        }

        private static bool isInt16(string value, out object result)
        {
            Int16 re;
            // NumberStyles.Any with the invariant culture allows ',' group separators and
            // surrounding whitespace, so "1,000" comes out as Int16 1000.
            bool ret = Int16.TryParse(value, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out re);
            result = re;
            return ret;
        }
    }
}
