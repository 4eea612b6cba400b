/*
 * Static string helpers for choosing and wrapping values, comma-list membership, splitting,
 * byte-limited cuts, trimming end characters, regex replacement with literal replacement text and
 * fixed-format current dates. The members work independently apart from overload forwarding,
 * LastCharClear using LastChar, and ReplaceTag URL-encoding through UtilsRequest.
 */
using System;
using System.Web;
using System.Text;
using System.Text.RegularExpressions;

namespace peldarel.start
{
    public class UtilsString
    {
        /// <summary>
        /// 条件拼接（str非空时选择str，为空时val）
        /// </summary>
        public static string BuilderChoose(string str, string val)
        {
            return str == string.Empty ? val : str;
        }

        /// <summary>
        /// 前置拼接（str非空返回str+val，否则返空）
        /// </summary>
        public static string BuilderBefore(string str, string val)
        {
            return (str == string.Empty) ? string.Empty : str + val;
        }

        /// <summary>
        /// 后置拼接（val非空返回｛0｝加str，否则为空）
        /// </summary>
        public static string BuilderAfter(string str, string val)
        {
            // str is a format pattern with {0}; for example, (" ({0})", "5") gives " (5)".
            return (val == string.Empty) ? string.Empty : string.Format(str, val);
        }

        public static bool IndexOf(string str, string val)
        {
            return IndexOf(str, val, true);
        }
        public static bool IndexOf(string str, string val, bool isLower)
        {
            // Commas added around both sides make val match whole items, so ("a,b,c", "B") is true
            // by default and ("ab", "a") is false.
            if (str == string.Empty || val == string.Empty) return false;
            if(isLower)
                return (("," + str.ToLower() + ",").IndexOf("," + val.ToLower() + ",") > -1);
            else
                return (("," + str + ",").IndexOf("," + val + ",") > -1);
        }

        /// <summary>
        /// 按分隔符分割字符为数组值
        /// </summary>      
        public static string[] Split(string str, char sp)
        {
            return str.Split(new char[] { sp });
        }
        public static string[] Split(string str)
        {
            return str.Split(new char[] { ',' });
        }
        /// <summary>
        /// Null or empty input gives an empty array, and input without sp gives a one-item array.
        /// Otherwise the escaped separator is split on, so "a||b" with "||" gives "a" and "b".
        /// </summary>
        public static string[] Split(string str, string sp)
        {
            if (!string.IsNullOrEmpty(str))
            {
                if (str.IndexOf(sp) < 0)
                {
                    return new string[] { str };
                }
                return Regex.Split(str, Regex.Escape(sp), RegexOptions.IgnoreCase);
            }
            return new string[0];
        }

        public static string SubString(string str, int start, int length)
        {
            // The original string comes back when length is zero or less or the range runs past
            // the end. For example, ("abcdef", 2, 3) gives "cde" and ("abc", 1, 5) gives "abc".
            return (length > 0 && start + length <= str.Length) ? str.Substring(start, length) : str;
        }

        /// <summary>
        /// 截取字符（双字节计算）
        /// </summary>
        public static string SubString(string str, int len, string rep)
        {
            string tempString = string.Empty;
            // len 0 means no limit, and a string whose Encoding.Default byte count fits is
            // returned without rep.
            if (len == 0 || Encoding.Default.GetByteCount(str) <= len) return str;
            int haslen = 0;
            char[] arrayChar = str.ToCharArray();
            // Characters in 19968–40869 count 2 and others count 1, and the loop stops once haslen
            // reaches len. With len 3, two such characters give haslen 2 then 4, so the kept count
            // can pass len by one.
            for (int i = 0; i < arrayChar.Length & haslen < len; ++i)
            {
                if (arrayChar[i] >= 19968 && arrayChar[i] <= 40869)
                {
                    tempString += arrayChar[i];
                    haslen += 2;
                }
                else
                {
                    tempString += arrayChar[i];
                    haslen++;
                }
            }
            return tempString  + rep;
        }

        /// <summary>
        /// 末尾取值
        /// </summary>
        public static string LastChar(string str)
        {
            return str == string.Empty ? string.Empty : str.Substring(str.Length - 1, 1);
        }

        /// <summary>
        /// 末尾清除1按长度截取
        /// </summary>
        public static string LastCharClear(string str)
        {
            return UtilsString.LastCharClear(str, 1);
        }
        public static string LastCharClear(string str,string val)
        {
            // Only removes the last character when it equals val, so ("a,b,", ",") gives "a,b".
            return (LastChar(str) == val) ? UtilsString.LastCharClear(str, 1) : str;
        }
        public static string LastCharClear(string str, int len)
        {
            return str == string.Empty ? string.Empty : str.Substring(0, str.Length - len);
        }

        /// <summary>
        /// 开头清除1按长度截取
        /// </summary>
        public static string StartCharClear(string str)
        {
            // WebBaseLogin uses this to strip the first character of the raw URL.
            return str == string.Empty ? string.Empty : str.Substring(1, str.Length - 1);
        }

        /// <summary>
        /// 过滤多个连续的空格为一个
        /// </summary>        
        public static string ReplaceSpace(string str)
        {
            // Only plain spaces collapse; tabs and line breaks stay.
            Regex rgx = new Regex("[ ]{2,}");
            return rgx.Replace(str, " ");
        }

        /// <summary>
        /// 替换特殊标签
        /// </summary>
        public static string ReplaceTag(string tag,string url)
        {
            if (tag.Trim() == string.Empty) return string.Empty;
            // Each comma-separated item is formatted into url, with {0} receiving the URL-encoded
            // item and {1} the raw item. The copies are joined with no separator, and items are
            // not trimmed.
            string[] list = tag.Split(',');
            StringBuilder sb = new StringBuilder();
            foreach (string str in list)
                sb.AppendFormat(url, UtilsRequest.UrlEncode(str), str);
            return sb.ToString();
        }

        /// <summary>
        /// 替换关键字
        /// </summary>
        public static string ReplaceKeywords(string str, string key)
        {
            if (key == string.Empty) return str;

            MatchCollection mc = Regex.Matches(str, Regex.Escape(key), RegexOptions.IgnoreCase);
            if (mc != null && mc.Count > 0)
            {
                // Only the first match's exact text is wrapped, at every place it occurs. For "Net
                // net", key "net" wraps "Net" but not "net".
                str = str.Replace(mc[0].ToString(), "<span class='searchkey'>" + mc[0].ToString() + "</span>");
            }
            return str;
        }

        #region Regex

        /// <summary>
        /// 正则替换
        /// </summary>       
        public static string Replace(string src, string pattern, string replacement)
        {
            // This overload matches without regard to case.
            return Replace(src, pattern, replacement, RegexOptions.IgnoreCase);
        }
        public static string Replace(string src, string pattern, string replacement, RegexOptions options)
        {
            // Compiled is always added to the given options.
            Regex regex = new Regex(pattern, options | RegexOptions.Compiled);
            //替换文字按原样写入($ 不作替换组)
            return regex.Replace(src, replacement.Replace("$", "$$"));
        }
        #endregion

        #region Date

        /// <summary>
        /// 获取项年份
        /// </summary>        
        public static string DateYear()
        {
            return DateTime.Now.ToString("yyyy");
        }

        /// <summary>
        /// 获取系统年月
        /// </summary>        
        public static string DateYearMonth()
        {
            return DateTime.Now.ToString("yyyyMM");
        }
        public static string DateYearMonth(string val)
        {
            // Parsing follows the current culture, and text that cannot be parsed throws
            // FormatException.
            return DateTime.Parse(val).ToString("yyyyMM");
        }

        /// <summary>
        /// 获取系统月日
        /// </summary>        
        public static string DateMonthDay()
        {
            return DateTime.Now.ToString("MMdd");
        }

        /// <summary>
        /// 获取系统时分
        /// </summary>        
        public static string DateHourMinute()
        {
            return DateTime.Now.ToString("HHmm");
        }

        /// <summary>
        /// 获取系统日期
        /// </summary>        
        public static string DateYearMonthDay()
        {
            return DateTime.Now.ToString("yyyyMMdd");
        }

        /// <summary>
        /// 获取系统日期+时间
        /// </summary>        
        public static string DateYearMonthDayHourMinuteSecond()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmss");
        }
        public static string DateYearMonthDayHourMinuteSecondFF()
        {
            // "ff" adds hundredths of a second, so 14:05:09.37 ends in "14050937".
            return DateTime.Now.ToString("yyyyMMddHHmmssff");
        }
        public static string DateHourMinuteSecondFF()
        {
            return DateTime.Now.ToString("HHmmssff");
        }

        /// <summary>
        /// 获取系统日期格式
        /// </summary>    
        public static string DateString(string geshi)
        {
            return DateTime.Now.ToString(geshi);
        }
        #endregion
    }
}
