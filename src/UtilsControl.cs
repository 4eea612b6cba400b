/*
 * Helpers returning HTML attribute fragments or display text for form controls; the attribute
 * strings end in a space so the next attribute can follow directly.
 */
using System;
using System.Web;

namespace peldarel.start
{
    public class UtilsControl
    {
        /// <summary>
        /// 判断是否选中(下拉)
        /// </summary>
        public static string Selected(bool sel)
        {
            return sel ? "selected=\"selected\" " : string.Empty;
        }
        public static string TextAreaEscape(string val)
        {
            // Only "\n" is converted, so any "\r" stays in the text.
            if (val != string.Empty) val = val.Replace("\n", "<br />");
            return val;
        }

        /// <summary>
        /// 下拉菜单子分类前空格
        /// </summary>
        public static string SelectSpace(int rank)
        {
            if (rank == 0) return string.Empty;
            // HtmlDecode turns the entities into real characters, and any rank other than 0 gives
            // the same single prefix whatever its depth.
            return HttpContext.Current.Server.HtmlDecode("&nbsp;&nbsp;├─&nbsp;&nbsp;");
        }

        /// <summary>
        /// 判断列表是否选择
        /// </summary>
        public static string Checked(bool val)
        {
            return val ? "checked=\"checked\" " : string.Empty;
        }
        public static string Checked(string cval, string val)
        {
            // Wrapping both sides in commas makes "2" match in "1,2,3" but not in "12", ignoring
            // case.
            return (cval != string.Empty && ("," + val.ToLower() + ",").IndexOf("," + cval.ToLower() + ",") > -1) ?
                "checked=\"checked\" " : string.Empty;
        }

    }
}
