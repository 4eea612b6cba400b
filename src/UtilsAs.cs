/*
 * Converts loosely typed input into ints, decimals, booleans, strings and date text without
 * throwing. The string overloads trim, parse with invariant culture and fall back to a default.
 * The DB methods first map null and DBNull, then send string values through those string parsers
 * and other values through Convert, catching any conversion failure.
 */
using System;
using System.Globalization;

namespace peldarel.start
{
    /// <summary>
    /// 类型转换类
    /// </summary>
    public class UtilsAs
    {
        #region 字符串转换
        /// <summary>
        /// 转换为整数(不能转换时返回0)
        /// </summary>
        public static int AsInt(string s)
        {
            return AsInt(s, 0);
        }

        /// <summary>
        /// 转换为整数
        /// </summary>
        /// <param name="s">字符串</param>
        /// <param name="defaultValue">为空或不能转换时的默认值</param>
        public static int AsInt(string s, int defaultValue)
        {
            int val;
            // Parsing is culture independent and accepts only an optional sign and digits, so " 42
            // " gives 42. Input such as "4.2", "1,000" or "3000000000" (beyond int range) fails
            // and yields defaultValue.
            if (s != null && int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out val))
                return val;
            return defaultValue;
        }

        /// <summary>
        /// 转换为布尔值(不能转换时返回false)
        /// </summary>
        public static bool AsBool(string s)
        {
            return AsBool(s, false);
        }

        /// <summary>
        /// 转换为布尔值:true/1/on/yes 为真,false/0/off/no 为假
        /// </summary>
        /// <param name="s">字符串</param>
        /// <param name="defaultValue">为空或不能识别时的默认值</param>
        public static bool AsBool(string s, bool defaultValue)
        {
            if (s == null) return defaultValue;
            // Matching is case-insensitive after trimming, so " YES " is true. Any other text,
            // including an empty string, returns defaultValue.
            switch (s.Trim().ToLower())
            {
                case "true":
                case "1":
                case "on":
                case "yes":
                    return true;
                case "false":
                case "0":
                case "off":
                case "no":
                    return false;
            }
            return defaultValue;
        }

        /// <summary>
        /// 转换为数值(不能转换时返回0)
        /// </summary>
        public static decimal AsDecimal(string s)
        {
            decimal val;
            // NumberStyles.Number accepts a decimal point and thousands separators in invariant
            // form, so "1,234.50" gives 1234.50. Unlike AsInt, there is no caller-chosen fallback.
            if (s != null && decimal.TryParse(s.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out val))
                return val;
            return 0.00M;
        }

        /// <summary>
        /// 字符串为空时取默认值
        /// </summary>
        /// <param name="s">字符串</param>
        /// <param name="defaultValue">默认值</param>
        public static string AsString(string s, string defaultValue)
        {
            return string.IsNullOrEmpty(s) ? defaultValue : s;
        }
        #endregion

        #region 数据库/表单值转换(UtilsData.SetColumnValue 赋值用)
        /// <summary>
        /// 转换为字符串(null/DBNull为空字符串)
        /// </summary>
        public static string DBString(object value)
        {
            if (value == null || value == DBNull.Value) return string.Empty;
            return value.ToString();
        }

        /// <summary>
        /// 转换为整数(null/DBNull/不能转换为0)
        /// </summary>
        public static int DBInt32(object value)
        {
            if (value == null || value == DBNull.Value) return 0;
            if (value is bool) return (bool)value ? 1 : 0;
            // Strings take the culture-independent AsInt path rather than Convert, so text such as
            // "abc" gives 0 without an exception.
            if (value is string) return AsInt((string)value, 0);
            try
            {
                // Convert.ToInt32 rounds fractional values to the nearest even integer, so 2.5
                // gives 2 and 3.5 gives 4. Overflow, or a type with no conversion, throws and is
                // mapped to 0.
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 转换为布尔值(数值非0为真,字符串按AsBool识别)
        /// </summary>
        public static bool DBBoolean(object value)
        {
            if (value == null || value == DBNull.Value) return false;
            if (value is bool) return (bool)value;
            if (value is string) return AsBool((string)value, false);
            try
            {
                // Any numeric type is true when non-zero, so 0.0 is false and -1 is true. A value
                // Convert cannot turn into a decimal is treated as false.
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture) != 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 日期列转换为日期文本"yyyy-MM-dd HH:mm:ss"(实体的日期属性都是字符串);null/DBNull为空字符串,不能识别的文本原样返回
        /// </summary>
        public static string DBDateTime(object value)
        {
            if (value == null || value == DBNull.Value) return string.Empty;
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            DateTime date;
            string text = value.ToString().Trim();
            // Text is parsed with the current culture's rules. Text that does not parse is
            // returned trimmed but otherwise unchanged, so the result is not guaranteed to be in
            // the fixed format.
            if (DateTime.TryParse(text, out date)) return date.ToString("yyyy-MM-dd HH:mm:ss");
            return text;
        }

        /// <summary>
        /// 转换为数值(null/DBNull/不能转换为0)
        /// </summary>
        public static decimal DBDecimal(object value)
        {
            if (value == null || value == DBNull.Value) return 0.00M;
            if (value is string) return AsDecimal((string)value);
            try
            {
                // Non-string values such as int or double go through Convert; a double beyond
                // decimal range throws and gives 0.
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return 0.00M;
            }
        }
        #endregion
    }
}
