/*
 * Converts loosely typed column values. ToString maps null and DBNull to an empty string, and the
 * other two methods read through it.
 */
namespace Common
{
    /// <summary>
    /// Conversions that read DBNull and null as empty, zero or false.
    /// </summary>
    public static class ConvertEx
    {
        public static string ToString(object value)
        {
            if (value == null || value == System.DBNull.Value) return string.Empty;
            return value.ToString();
        }

        public static decimal ToDecimal(object value)
        {
            decimal result;
            if (value is decimal) return (decimal)value;
            // When parsing fails, TryParse leaves result at 0, so empty or unparsable text gives
            // 0.
            decimal.TryParse(ToString(value), out result);
            return result;
        }

        public static bool ToBoolean(object value)
        {
            if (value is bool) return (bool)value;
            string s = ToString(value).Trim();
            // "1", "Y" or "y", "true" in any casing, and "是" give true; anything else gives false.
            return s == "1" || s.ToUpper() == "Y" || s.ToLower() == "true" || s == "是";
        }
    }
}
