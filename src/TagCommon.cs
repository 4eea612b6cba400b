/*
 * Expands {s:name} template tags into request values, taking the query string first and the posted
 * form second. A tag with the |split|var:x suffix instead becomes a JavaScript statement that
 * declares an array of the comma-separated pieces.
 */
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace peldarel.start
{
    /// <summary>
    /// 通用标签处理
    /// </summary>
    public class TagCommon
    {
        #region 请求变量
        /// <summary>
        /// 替换请求变量标签: {s:名称} 输出请求值(先取QueryString,再取Form),
        /// {s:名称|split|var:变量} 输出JavaScript数组 var 变量=['a','b'];
        /// </summary>
        /// <param name="html">模板内容</param>
        public static string RequestForm(string html)
        {
            if (string.IsNullOrEmpty(html)) return html;
            return Regex.Replace(html, @"(?i)\{s:(\w+)(?:\|split\|var:(\w+))?\}", delegate (Match match)
            {//请求值
                string name = match.Groups[1].Value;
                string value = UtilsRequest.QueryString(name);
                // An empty query value, whether the key is absent or blank, falls through to the
                // form value.
                if (value == string.Empty) value = UtilsRequest.FormString(name);
                if (!match.Groups[2].Success) return HttpUtility.HtmlAttributeEncode(value);
                //分割成JavaScript数组
                StringBuilder builder = new StringBuilder();
                foreach (string item in UtilsString.Split(value, ','))
                {
                    // Empty pieces are skipped, so the pieces 'a', '' and 'b' give var
                    // x=['a','b'];, and an empty value gives var x=[];.
                    if (item == string.Empty) continue;
                    if (builder.Length > 0) builder.Append(",");
                    builder.Append("'").Append(HttpUtility.JavaScriptStringEncode(item)).Append("'");
                }
                return "var " + match.Groups[2].Value + "=[" + builder.ToString() + "];";
            });
        }
        #endregion
    }
}
