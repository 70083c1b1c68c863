using System;
using System.Globalization;

namespace MelroVan
{
    public static class ConvertHelper
    {
        /// <summary>
        /// Converts an object to another specified type using the specified IFormatProvider interface.
        /// </summary>
        /// <param name="value">The object to convert</param>
        /// <param name="conversionType">The type to convert to</param>
        /// <returns>Returns an object of System.Type conversionType whose value is equivalent to value.</returns>
        public static object ChangeType(object value, Type conversionType) {
			object retVal = null;
			try {
				retVal=Convert.ChangeType(value,conversionType);
			}catch{
			
				if(conversionType==null){ 
					throw new ArgumentNullException("conversionType"); 
				}
		
				// Null converts to null for reference types and fails for value types.
				if(value==null) {
					if(conversionType.IsValueType) {
						throw new InvalidCastException("Cannot Cast Null To ValueType");
					}
					return null;
				}

				// The converter is looked up from the source value, so only conversions the source
				// type's converter supports succeed.
				System.ComponentModel.TypeConverter typeConverter= System.ComponentModel.TypeDescriptor.GetConverter(value);
				if(typeConverter==null) {
					throw new InvalidCastException("Cannot Cast Null To  Target Type");
				}

				if(!typeConverter.CanConvertTo(conversionType)) {
					throw new InvalidCastException("Cannot Cast Null To  Target Type");
				}
				return typeConverter.ConvertTo(value,conversionType);		
			}

			return retVal;
		}

        /// <summary>
        /// Returns an empty string for null and DBNull instead of throwing.
        /// </summary>
        public static string ToString(object value)
        {
            object retVal = null;
            try
            {
                // Conversion of null succeeds here and returns null, which is mapped to an empty
                // string on return.
                retVal = Convert.ChangeType(value, typeof(string)) as string;
            }
            catch
            {
                if (value == null)
                {
                    return string.Empty;
                }
                if (value is DBNull) return string.Empty;

                System.ComponentModel.TypeConverter typeConverter = System.ComponentModel.TypeDescriptor.GetConverter(value);
                if (typeConverter == null)
                {
                    throw new InvalidCastException("Cannot Cast Null To  Target Type");
                }

                if (!typeConverter.CanConvertTo(typeof(string)))
                {
                    throw new InvalidCastException("Cannot Cast Null To  Target Type");
                }
                return typeConverter.ConvertToString(value);
            }

            return (string)retVal ?? string.Empty;
        }

        /// <summary>
        /// True for the numeric types, SByte to Decimal.
        /// </summary>
        public static bool IsNumber(object value)
        {
            TypeCode code = Type.GetTypeCode(value.GetType());
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }

        /// <summary>
        /// Compares two numbers by value whatever their types: as doubles where either is a double
        /// or a float, otherwise as decimals.
        /// </summary>
        public static int CompareNumbers(object left, object right)
        {
            if (left is double || left is float || right is double || right is float)
                return Convert.ToDouble(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(right, CultureInfo.InvariantCulture));
            return Convert.ToDecimal(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(right, CultureInfo.InvariantCulture));
        }
    }
}
