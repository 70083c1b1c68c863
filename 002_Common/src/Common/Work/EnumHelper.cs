/*
 * Two small lookups: the display text of an enum value, taken from its Description attribute, and
 * the value that stands in for a security filter keyword. Only the HimSelf keyword resolves to
 * anything, the current login's person id as text; every other keyword gives an empty string.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.ServiceModel.Dispatcher;
using System.Xml.Serialization;
using log4net.Plugin;
using System.Linq.Expressions;
using EnterpriseFramework.Security;

namespace Common.Work
{
    public class EnumHelper
    {
        /// <summary>
        /// Falls back to the value's name when the field has no Description attribute. Returns an
        /// empty string when no field matches, as with a combined flags value such as "A, B", or
        /// when any exception is thrown.
        /// </summary>
        public static string GetDescription(Type enumType, Enum value)
        {
            string result = string.Empty;

            try
            {
                FieldInfo fieldInfo = enumType.GetField(value.ToString());
                if (fieldInfo != null)
                {
                    DescriptionAttribute[] attributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    result = attributes.Length > 0 ? attributes[0].Description : value.ToString();
                }
            }
            catch
            { }

            return result;
        }
    }

    public class SecurityFilterKeyWords
    {
        public static readonly String HimSelf = "HimSelf";
        public static readonly String All = "All";

        public static string GetValue(string keyWord)
        {
            string result = "";

            switch (keyWord)
            {
                case "HimSelf":
                    result = LoginCredential.CurrentLogin.User.gnr_Person_Id.ToString();
                    break;
                default:
                    result = "";
                    break;
            }

            return result;
        }
    }
}
