namespace peldarel.start
{
    #region 引用命名空间
    using System;
    using System.Web;
    using System.Text.RegularExpressions;
    #endregion

    public class UrlRewriter
    {
        /// <summary>
        /// 根据表达式对象参数对当前HTTP请求进行重写
        /// </summary>
        /// <param name="rules">重写表达式</param>
        /// <param name="requestPath">当前HTTP请求的url地址,除开虚拟目录与域名地址之后的</param>
        /// <param name="context">当前的HttpContext对象</param>
        public static void UrlRewrite(RewriterRuleCollection rules, string requestPath, HttpContext context)
        {
            for (int i = 0; i < rules.Count; i++)
            {
                // Add ^ and $ characters to the LookFor expression so we get a 100% match
                //原表达式 ~/a/b 转换为 ^/a/b$
                string lookFor = "^" + ResolveUrl(context.Request.ApplicationPath, rules[i].LookFor) + "$";
                // Matching ignores case, so "/RSS/" matches too.
                Regex re = new Regex(lookFor,RegexOptions.IgnoreCase);
                //tests the current request against the LookFor expression  
                if (re.IsMatch(requestPath))
                {
                    //通过正则替换的方式获取更改后的url,类型为rewriter.findpass.aspx?id=3456
                    string sendToUrl = ResolveUrl(context.Request.ApplicationPath, re.Replace(requestPath, rules[i].SendTo));
                    context.Trace.Write("ModuleRewriter","Rewriting URL to " + sendToUrl);
                    //重写请求的路径
                    RewriteUrl(context, sendToUrl);
                    // Only the first matching rule is applied.
                    break;
                }
            }
        }
        /// <summary>
        /// 对url地址的HTTP请求指向新的HTTP路径,附加参数RequestRedirect参数
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sendToUrl"></param>
        public static void RewriteUrl(HttpContext context, string sendToUrl)
        {
            //看看是否有QueryString在原始的URL addquery string if exists in original URL. 由get附加到URL上的参数，格式是“?参数名=参数值&参数名1=参数值2”for example, a page called WebForm1.aspx with querystring param1=valueand param2=value2 on the original URL.
            //以下将param部分组合为param1=value&param2=value2格式
            if (context.Request.QueryString.Count > 0)
            {
                // The original query string is appended after any parameters the rule added. For
                // example, "...?s=news&id=5" plus "from=x" gives "...?s=news&id=5&from=x".
                if (!(sendToUrl.IndexOf('?') == -1))
                {
                    sendToUrl = sendToUrl + "&" + context.Request.QueryString.ToString();
                }
                else
                {
                    sendToUrl = sendToUrl + "?" + context.Request.QueryString.ToString();
                }
            }
            string q = string.Empty;
            string h = sendToUrl;
            //如果在新的目标url中包含有?则分离为s.aspx & param1=value1&param2=value2
            if (sendToUrl.IndexOf('?') > 0)
            {
                h = sendToUrl.Substring(0,sendToUrl.IndexOf('?'));
                q = sendToUrl.Substring(sendToUrl.IndexOf('?') + 1);
            }
            // Path and query are passed separately, with empty path info.
            context.RewritePath(h, string.Empty, q);
        }
        /// <summary>
        /// 解析url
        /// </summary>
        /// <param name="appPath"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string ResolveUrl(string appPath, string url)
        {
            // Strings that do not start with "~" are returned unchanged.
            if (url.Length == 0 || url[0] != '~')
            {
                return url;
            }
            if (url.Length == 1)
            {
                return appPath;
            }
            // With appPath "/shop", "~/rss/" gives "/shop/rss/". With appPath "/", it gives
            // "/rss/", which avoids a double slash.
            if (url[1] == '/' || url[1] == '\\')
            {
                if (appPath.Length > 1)
                {
                    return appPath + "/" + url.Substring(2);
                }
                return "/" + url.Substring(2);
            }
            // A "~" followed by anything else joins the same way. With appPath "/shop", "~abc"
            // gives "/shop/abc".
            if (appPath.Length > 1)
            {
                return appPath+ "/" + url.Substring(1);
            }
            return appPath + url.Substring(1);
        }
    }
}
