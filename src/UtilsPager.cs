/*
 * Builds pager markup for front-end list pages from a ModelConfigPager. The page count and current
 * page are clamped first. Each page link then comes from Href, which either fills a rewrite
 * pattern or replaces the page parameter in a query string. GetPagerHref gives the first,
 * previous, next and last links; GetNumberHtml combines them with a window of numbered links;
 * GetInputSelectHtml emits a select element that navigates on change. No state is kept between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace peldarel.start
{
    /// <summary>
    /// 前台分页HTML类
    /// </summary>
    public class UtilsPager
    {
        /// <summary>
        /// 页码参数名称(URLAddress方式时使用)
        /// </summary>
        private const string _PageName = "page";

        #region 链接
        /// <summary>
        /// 首页、上一页、下一页、尾页的链接
        /// </summary>
        /// <param name="pager">分页对象</param>
        /// <returns>[0]首页 [1]上一页 [2]下一页 [3]尾页</returns>
        public static IList<string> GetPagerHref(ModelConfigPager pager)
        {
            int pageCount = PageCount(pager);
            int pageIndex = PageIndex(pager);
            IList<string> list = new List<string>();
            list.Add(Href(pager, 1));
            // Previous and next stop at the ends, so on page 1 of 1 all four links point to page
            // 1.
            list.Add(Href(pager, pageIndex > 1 ? pageIndex - 1 : 1));
            list.Add(Href(pager, pageIndex < pageCount ? pageIndex + 1 : pageCount));
            list.Add(Href(pager, pageCount));
            return list;
        }

        /// <summary>
        /// 某一页的链接:URLWrite不为空时替换其中的{0}为页码;否则在URLAddress(为空时取当前请求地址)上设置page参数
        /// </summary>
        /// <param name="pager">分页对象</param>
        /// <param name="page">页码</param>
        private static string Href(ModelConfigPager pager, int page)
        {
            if (!string.IsNullOrEmpty(pager.URLWrite))
                return pager.URLWrite.Replace("{0}", page.ToString());
            string url = pager.URLAddress;
            // Without a request context the base address is empty, and the result is just
            // "?page=n".
            if (string.IsNullOrEmpty(url)) url = HttpContext.Current == null ? string.Empty : UtilsRequest.UrlRaw();
            string path = url;
            string query = string.Empty;
            int index = url.IndexOf('?');
            if (index > -1)
            {
                path = url.Substring(0, index);
                query = url.Substring(index + 1);
            }
            // 去掉原有的page参数
            StringBuilder sb = new StringBuilder();
            // Every existing page pair is dropped, whatever its case, and the other pairs keep
            // their order: "list.aspx?id=5&Page=2" for page 3 becomes "list.aspx?id=5&page=3". An
            // address without "?" gets one added.
            foreach (string item in query.Split('&'))
            {
                if (item == string.Empty) continue;
                string key = item.Split('=')[0];
                if (string.Equals(key, _PageName, StringComparison.OrdinalIgnoreCase)) continue;
                sb.Append(item).Append('&');
            }
            sb.Append(_PageName).Append('=').Append(page);
            return path + "?" + sb.ToString();
        }
        #endregion

        #region HTML
        /// <summary>
        /// 分页中间部分的HTML:首页/上一页文字链接(ShowFirstLastText/ShowPrevNextText)、
        /// 当前页前后NumberCount个页码链接(ShowNumberHtml,当前页为span)、下一页/尾页文字链接;
        /// 不可点击的文字链接输出为 span class="disabled"
        /// </summary>
        /// <param name="pager">分页对象</param>
        public static string GetNumberHtml(ModelConfigPager pager)
        {
            int pageCount = PageCount(pager);
            int pageIndex = PageIndex(pager);
            IList<string> hrefs = GetPagerHref(pager);
            StringBuilder sb = new StringBuilder();
            if (pager.ShowFirstLastText) sb.Append(Link(hrefs[0], pager.FirstText, pageIndex > 1));
            if (pager.ShowPrevNextText) sb.Append(Link(hrefs[1], pager.PrevText, pageIndex > 1));
            if (pager.ShowNumberHtml)
            {
                // A zero or negative NumberCount means 10, and the window never holds more numbers
                // than there are pages.
                int count = pager.NumberCount > 0 ? pager.NumberCount : 10;
                if (count > pageCount) count = pageCount;
                // The window is centred, with the extra slot after the current page when the count
                // is even, then shifted back inside 1 to pageCount. With 20 pages and 10 numbers,
                // page 8 shows 4 to 13 and page 19 shows 11 to 20; with 3 pages, page 1 shows 1 to
                // 3.
                int start = pageIndex - (count - 1) / 2;
                if (start + count - 1 > pageCount) start = pageCount - count + 1;
                if (start < 1) start = 1;
                for (int i = start; i < start + count; i++)
                {
                    if (i == pageIndex)
                        sb.AppendFormat("<span class=\"current\">{0}</span>", i);
                    else
                        sb.AppendFormat("<a href=\"{0}\">{1}</a>", Href(pager, i), i);
                }
            }
            if (pager.ShowPrevNextText) sb.Append(Link(hrefs[2], pager.NextText, pageIndex < pageCount));
            if (pager.ShowFirstLastText) sb.Append(Link(hrefs[3], pager.LastText, pageIndex < pageCount));
            return sb.ToString();
        }

        /// <summary>
        /// 跳转页码下拉框(ShowSelect为false时返回空字符串),选择后跳转到该页
        /// </summary>
        /// <param name="pager">分页对象</param>
        public static string GetInputSelectHtml(ModelConfigPager pager)
        {
            if (!pager.ShowSelect) return string.Empty;
            int pageCount = PageCount(pager);
            int pageIndex = PageIndex(pager);
            StringBuilder sb = new StringBuilder();
            sb.Append("<select class=\"PagerSelect\" onchange=\"window.location.href=this.options[this.selectedIndex].value;\">");
            for (int i = 1; i <= pageCount; i++)
                sb.AppendFormat("<option value=\"{0}\"{1}>{2}</option>", HttpUtility.HtmlAttributeEncode(Href(pager, i)), i == pageIndex ? " selected=\"selected\"" : string.Empty, i);
            sb.Append("</select>");
            return sb.ToString();
        }
        #endregion

        #region 辅助
        /// <summary>
        /// 文字链接,不可用时输出span
        /// </summary>
        private static string Link(string href, string text, bool enabled)
        {
            return enabled ? string.Format("<a href=\"{0}\">{1}</a>", href, text) : string.Format("<span class=\"disabled\">{0}</span>", text);
        }

        /// <summary>
        /// 总页数(至少为1)
        /// </summary>
        private static int PageCount(ModelConfigPager pager)
        {
            // A zero or negative PageCount, as for an empty list, is treated as one page, so the
            // pager still renders.
            return pager.PageCount > 0 ? pager.PageCount : 1;
        }

        /// <summary>
        /// 当前页(限定在1到总页数之间)
        /// </summary>
        private static int PageIndex(ModelConfigPager pager)
        {
            int pageCount = PageCount(pager);
            // Out-of-range indexes are clamped: 0 becomes 1, and 25 with 20 pages becomes 20.
            if (pager.PageIndex < 1) return 1;
            return pager.PageIndex > pageCount ? pageCount : pager.PageIndex;
        }
        #endregion
    }
}
