/*
 * Static helpers run regular expressions over HTML text: they pull out the first or every match,
 * strip line breaks, tags, style attributes and off-site anchors, and collect href and img src
 * values. No state is shared, and each method takes a string and returns the result.
 * EditorDownImage builds on EditorImages. It passes each remote image to the UtilsFile and
 * UtilsRequest helpers, which download it into a server folder, and then rewrites the HTML to
 * point at the local copy.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace peldarel.start
{
    /// <summary>
    ///文件名：UtilsRegex.cs
    ///功能描述：正则类
    ///完成于：2014/3/24/ 14:21:11
    ///系统版本：2008
    /// </summary>
    public class UtilsRegex
    {

        #region 正则表达式

        /// <summary>
        /// 返回正则表达式第一个匹配
        /// </summary>
        /// <param name="parent">内容</param>
        /// <param name="regex">正则表达式</param>
        /// <returns></returns>
        public static string RegexMatching(string parent, string regex)
        {
            // Match.Value is an empty string when nothing matches, so callers such as
            // EditorDeleteTagA can test the result without a null check.
            return Regex.Match(parent, regex).Value;
        }
        /// <summary>
        /// 返回正则表达式全部匹配数组
        /// </summary>
        /// <param name="parent">内容</param>
        /// <param name="regex">正则表达式</param>
        /// <returns></returns>
        public static string[] RegexMatchings(string parent, string regex)
        {
            // Each match's whole text is copied in order of appearance, so no matches yields an
            // empty array.
            MatchCollection mc = Regex.Matches(parent, regex);
            var list = new List<string>(mc.Count);
            if (mc != null)
            {
                foreach (Match m in mc)
                    list.Add(m.Value);
                return list.ToArray();
            }
            return null;
        }

        /// <summary>
        /// 删除所有换行
        /// </summary>
        /// <param name="temp"></param>
        /// <returns></returns>
        public static string DeleteSpace(string temp)
        {
            // Matches a newline, optional whitespace, then a carriage return. For example,
            // "a\r\n\r\nb" gives the match "\n\r", and removing it leaves "a\r\nb", which
            // collapses the blank line.
            MatchCollection mc = Regex.Matches(temp, "(?is)(\\n\\s*\\r)");
            if (mc != null && mc.Count > 0)
            {
                foreach (Match m in mc)
                {
                    // String.Replace removes every occurrence of this text, so a later identical
                    // match simply finds nothing left to remove.
                    temp = temp.Replace(m.Value, "");
                }
            }
            return temp.Trim();
        }

        /// <summary>
        /// 去除所有的html标签
        /// </summary>
        /// <param name="HTMLStr"></param>
        /// <returns></returns>
        public static string EditorDeleteTag(string HTMLStr)
        {
            // Tags go first, then every CR and LF, so lines are joined with no space between them.
            HTMLStr = Regex.Replace(HTMLStr, "<[^>]*>", "");
            HTMLStr = Regex.Replace(HTMLStr, "\r", "");
            HTMLStr = Regex.Replace(HTMLStr, "\n", "");
            return HTMLStr;
        }
        /// <summary>
        ///根据具体的值去掉标签
        /// </summary>
        /// <param name="htmlStr"></param>
        /// <returns></returns>
        public static string EditorDeleteTag(string htmlStr, string tag)
        {
            // For tag "p" this matches opening tags like <p class="x"> and the closing </p>
            // separately, and only the tags are removed while their inner text stays.
            string regex = @"(?is)<" + tag + "[^<>]*>|</" + tag + ">";
            MatchCollection mc = Regex.Matches(htmlStr, regex);
            if (mc != null && mc.Count > 0)
            {
                foreach (Match m in mc)
                {
                    htmlStr = htmlStr.Replace(m.Value, string.Empty);
                }
            }
            return htmlStr;
        }

        /// <summary>
        /// 返回全部href的值
        /// </summary>
        /// <param name="htmlStr"></param>
        /// <returns></returns>
        public static string[] EditorAHref(string htmlStr)
        {
            // The lookbehind needs a letter a somewhere earlier followed by href=", and the lazy
            // .+? stops at the next quote, so values are returned without quotes.
            MatchCollection mc = Regex.Matches(htmlStr, "(?is)(?<=a.+?href=\").+?(?=\")");
            string[] strarr = new string[mc.Count];

            int i = 0;  // 数组下标
            foreach (Match m in mc)
            {
                strarr[i] = m.Value;
                i++;
            }
            return strarr;
        }

        /// <summary>
        /// 去除非本站的链接
        /// </summary>
        /// <param name="htmlStr"></param>
        /// <param name="domain">本站域名</param>
        /// <returns></returns>
        public static string EditorDeleteTagA(string htmlStr, string domain)
        {
            // Opening <a ...> and closing </a> tags are matched separately. A closing tag has no
            // href, so RegexMatching returns an empty string and the tag is kept.
            MatchCollection mc = Regex.Matches(htmlStr, "(?is)<a[^<>]*>|</a>");
            if (mc != null && mc.Count > 0)
            {
                string hrefStr = string.Empty;
                foreach (Match m in mc)
                {
                    hrefStr = RegexMatching(m.Value, "(?is)(?<=href=\").+?(?=\")");
                    if (hrefStr.IndexOf("http://") > -1 && !hrefStr.StartsWith(domain, StringComparison.OrdinalIgnoreCase))
                        htmlStr = htmlStr.Replace(m.Value, string.Empty);
                }
            }
            return htmlStr;
        }
        /// <summary>
        /// 去掉style属性
        /// </summary>
        /// <param name="htmlStr"></param>
        /// <returns></returns>
        public static string EditorDeleteTagStyle(string htmlStr)
        {
            // The lookarounds require a '<' before and a '>' after, so only style="..." text
            // inside a tag is removed, leaving the surrounding spaces.
            MatchCollection mc = Regex.Matches(htmlStr, "(?is)(?<=<.+?)style=\".+?\"(?=.+?>)");
            if (mc != null && mc.Count > 0)
            {
                foreach (Match m in mc)
                    htmlStr = htmlStr.Replace(m.Value, string.Empty);
            }
            return htmlStr;
        }

        /// <summary>
        /// 取出第一张图片的src属性值
        /// </summary>
        /// <param name="htmlStr"></param>
        /// <returns></returns>
        public static string EditorImage(string htmlStr)
        {
            // Group 1 holds an optional opening quote and group 2 the URL up to a quote,
            // whitespace or '>'.
            Regex reg = new Regex("(?is)<img\\b[^>]*?src=(['\"]?)([^'\"\\s>]+)[^>]*>");
            MatchCollection mc = reg.Matches(htmlStr);
            string[] strArray = new string[mc.Count];
            int i = 0;
            foreach (Match m in mc)
            {
                strArray[i] = m.Groups[2].Value;
                break; //只取第一张图片  
            }
            // The loop breaks after the first match, so the array holds at most one value, and an
            // HTML string with no images returns an empty string.
            return strArray.Length > 0 ? strArray[0] : string.Empty;
        }
        /// <summary>
        /// 取出全部图片的src属性值
        /// </summary>
        /// <param name="htmlStr"></param>
        /// <returns></returns>
        public static string[] EditorImages(string htmlStr)
        {
            Regex reg = new Regex("(?is)<img\\b[^>]*?src=(['\"]?)([^'\"\\s>]+)[^>]*>");
            MatchCollection mc = reg.Matches(htmlStr);
            string[] strArray = new string[mc.Count];
            int i = 0;
            foreach (Match m in mc)
            {
                // Group 2 is the bare src value, without the quote captured in group 1.
                strArray[i] = m.Groups[2].Value;
                i++;
            }
            return strArray;
        }

        /// <summary>
        /// 去除远程图片地址 保持本地
        /// </summary>
        /// <param name="strHTML"></param>
        /// <param name="domain"></param>
        /// <param name="dir"></param>
        /// <param name="isDown"></param>
        /// <returns></returns>
        public static string EditorDownImage(string strHTML, string domain, string dir, bool isDown)
        {
            string[] imgStringArray = EditorImages(strHTML);
            string serverPath = UtilsRequest.MapPath();
            string imgName = string.Empty;

            // Any exception ends processing, but replacements already made to strHTML are kept and
            // returned.
            try
            {
                if (imgStringArray.Length > 0)
                {
                    // The file path below is built by plain concatenation, so dir must end with a
                    // separator, such as "upload/".
                    UtilsFile.CreateDir(serverPath + dir);
                    for (int i = 0; i < imgStringArray.Length; i++)
                    {
                        if (imgStringArray[i].IndexOf(domain) == -1 && imgStringArray[i].ToLower().IndexOf("http://") > -1)
                        {
                            imgName = UtilsFile.GetFileName(imgStringArray[i]);
                            // The download is skipped when isDown is false or the file already
                            // exists, but the URL is rewritten either way.
                            if (isDown && !UtilsFile.ExistsFile(serverPath + dir + imgName))
                                UtilsFile.HttpWebFileDown(imgStringArray[i], serverPath, dir, imgName); //下载图片
                            strHTML = strHTML.Replace(imgStringArray[i], @"/" + dir + imgName);
                        }
                    }
                }
            }
            catch
            { }

            return strHTML;
        }

        #endregion
    }
}
