/*
 * Static helpers around the current ASP.NET request read query-string and form values and report
 * POST, host, client address, device and URL parts. They also map virtual paths to disk paths and
 * write or redirect the response. Most readers start from HttpContext.Current and return an empty
 * string, false or a new empty collection when there is no request. Write, Redirect, Url, UrlRaw,
 * UrlQuerys and UrlDir dereference it directly and need one. The typed readers call QueryString or
 * FormString first and then UtilsAs, so a missing value reaches the conversion as an empty string.
 * MapPath() gives the site root that MapPath(path) falls back on outside a request.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace peldarel.start
{
    /// <summary>
    /// 请求/响应操作类(基于当前HttpContext)
    /// </summary>
    public class UtilsRequest
    {
        #region 请求参数
        /// <summary>
        /// 获取QueryString参数值(不存在时返回空字符串,不会返回null)
        /// </summary>
        /// <param name="name">参数名称</param>
        public static string QueryString(string name)
        {
            HttpContext context = HttpContext.Current;
            if (context == null) return string.Empty;
            // NameValueCollection gives null for an absent key, hence the fallback; a name sent
            // twice (?a=1&a=2) comes back joined with a comma as "1,2".
            return context.Request.QueryString[name] ?? string.Empty;
        }

        /// <summary>
        /// 获取QueryString参数的整数值(不是整数时返回0)
        /// </summary>
        /// <param name="name">参数名称</param>
        public static int QueryInt(string name)
        {
            return QueryInt(name, 0);
        }

        /// <summary>
        /// 获取QueryString参数的整数值
        /// </summary>
        /// <param name="name">参数名称</param>
        /// <param name="defaultValue">不是整数时的默认值</param>
        public static int QueryInt(string name, int defaultValue)
        {
            return UtilsAs.AsInt(QueryString(name), defaultValue);
        }

        /// <summary>
        /// 获取Form表单值(不存在时返回空字符串,不会返回null)
        /// </summary>
        /// <param name="name">表单名称</param>
        public static string FormString(string name)
        {
            HttpContext context = HttpContext.Current;
            if (context == null) return string.Empty;
            return context.Request.Form[name] ?? string.Empty;
        }

        /// <summary>
        /// 获取Form表单的整数值(不是整数时返回0)
        /// </summary>
        /// <param name="name">表单名称</param>
        public static int FormInt(string name)
        {
            return UtilsAs.AsInt(FormString(name), 0);
        }

        /// <summary>
        /// 获取Form表单的布尔值(true/1/on为真,未提交为假)
        /// </summary>
        /// <param name="name">表单名称</param>
        public static bool FormBoolean(string name)
        {
            return FormBoolean(name, false);
        }

        /// <summary>
        /// 获取Form表单的布尔值
        /// </summary>
        /// <param name="name">表单名称</param>
        /// <param name="defaultValue">未提交或无法识别时的默认值</param>
        public static bool FormBoolean(string name, bool defaultValue)
        {
            return UtilsAs.AsBool(FormString(name), defaultValue);
        }

        /// <summary>
        /// 当前请求的全部QueryString参数
        /// </summary>
        public static NameValueCollection Querys()
        {
            HttpContext context = HttpContext.Current;
            // With a request this is the request's own collection, which ASP.NET keeps read-only,
            // so adding to it throws; without one, a fresh empty collection that can be changed is
            // returned.
            return context == null ? new NameValueCollection() : context.Request.QueryString;
        }

        /// <summary>
        /// 当前请求的全部Form表单值
        /// </summary>
        public static NameValueCollection HttpForm()
        {
            HttpContext context = HttpContext.Current;
            return context == null ? new NameValueCollection() : context.Request.Form;
        }

        /// <summary>
        /// 是否为POST提交
        /// </summary>
        public static bool IsPost()
        {
            HttpContext context = HttpContext.Current;
            return context != null && string.Equals(context.Request.HttpMethod, "POST", StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region 路径
        /// <summary>
        /// 网站根目录的物理路径(以目录分隔符结尾)
        /// </summary>
        public static string MapPath()
        {
            string root = HttpRuntime.AppDomainAppPath;
            // AppDomainAppPath is empty when the code runs outside an ASP.NET host, such as a
            // console or test runner, so the application base directory is used instead.
            if (string.IsNullOrEmpty(root))
                root = AppDomain.CurrentDomain.BaseDirectory;
            // Either separator counts as a terminator, so a root already ending in '/' is left
            // alone, while "C:\site" becomes "C:\site\".
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith("/"))
                root += Path.DirectorySeparatorChar;
            return root;
        }

        /// <summary>
        /// 虚拟路径转物理路径,支持"~/"、"/"开头的路径及相对当前请求目录的路径;以"/"结尾时返回值也以分隔符结尾
        /// </summary>
        /// <param name="path">虚拟路径</param>
        public static string MapPath(string path)
        {
            string physical;
            HttpContext context = HttpContext.Current;
            if (context != null)
                physical = context.Server.MapPath(path);
            else if (path.StartsWith("~") || path.StartsWith("/"))
                physical = HostingEnvironment.MapPath(path) ?? Path.Combine(MapPath(), path.TrimStart('~', '/').Replace('/', Path.DirectorySeparatorChar));
            else
                physical = Path.Combine(MapPath(), path.Replace('/', Path.DirectorySeparatorChar));
            // 目录路径保留结尾分隔符,调用方直接在其后拼接文件名
            if ((path.EndsWith("/") || path.EndsWith("\\")) && !physical.EndsWith(Path.DirectorySeparatorChar.ToString()) && !physical.EndsWith("/"))
                physical += Path.DirectorySeparatorChar;
            return physical;
        }
        #endregion

        #region 输出
        /// <summary>
        /// 向响应输出文本(不结束响应)
        /// </summary>
        /// <param name="text">输出内容</param>
        public static void Write(string text)
        {
            // HttpContext.Current is not checked here or in Redirect, so calling either outside a
            // request throws NullReferenceException.
            HttpContext.Current.Response.Write(text);
        }

        /// <summary>
        /// 跳转到指定地址(结束当前响应)
        /// </summary>
        /// <param name="url">跳转地址</param>
        public static void Redirect(string url)
        {
            // Passing true ends the response through Response.End, which throws
            // ThreadAbortException; code after this call does not run, and a surrounding catch
            // (Exception) sees that exception.
            HttpContext.Current.Response.Redirect(url, true);
        }
        #endregion

        #region 主机/域名/IP
        /// <summary>
        /// 当前请求的主机名(非默认端口时带端口),小写
        /// </summary>
        public static string Host()
        {
            HttpContext context = HttpContext.Current;
            if (context == null) return string.Empty;
            try
            {
                return context.Request.Url.Authority.ToLower();
            }
            catch (HttpException)
            {
                // 应用启动事件中没有可用的请求
                return string.Empty;
            }
        }

        /// <summary>
        /// 规范主机名:去掉协议、路径和空格,小写(如 "http://www.a.com/b/" 为 "www.a.com")
        /// </summary>
        /// <param name="host">主机名或网址</param>
        public static string Host(string host)
        {
            if (string.IsNullOrEmpty(host)) return string.Empty;
            host = host.Trim().ToLower();
            int index = host.IndexOf("://");
            if (index > -1) host = host.Substring(index + 3);
            index = host.IndexOfAny(new char[] { '/', '\\', '?', '#' });
            if (index > -1) host = host.Substring(0, index);
            return host;
        }

        /// <summary>
        /// 主机的网站根网址(如 "http://www.a.com/",网站在虚拟目录时带虚拟目录)
        /// </summary>
        /// <param name="host">主机名</param>
        public static string Domain(string host)
        {
            string scheme = "http";
            HttpContext context = HttpContext.Current;
            if (context != null)
            {
                try
                {
                    if (context.Request.IsSecureConnection) scheme = "https";
                }
                catch (HttpException) { }
            }
            string appPath = HttpRuntime.AppDomainAppVirtualPath ?? "/";
            return scheme + "://" + Host(host) + appPath.TrimEnd('/') + "/";
        }

        /// <summary>
        /// 客户端IP地址(没有请求时为空字符串)
        /// </summary>
        public static string IP()
        {
            HttpContext context = HttpContext.Current;
            if (context == null) return string.Empty;
            // Only the connection's address is read; forwarding headers are not consulted, so
            // behind a proxy this is the proxy's address.
            string ip = context.Request.UserHostAddress;
            if (string.IsNullOrEmpty(ip)) ip = context.Request.ServerVariables["REMOTE_ADDR"];
            return ip ?? string.Empty;
        }

        /// <summary>
        /// 是否为http/https开头的网址
        /// </summary>
        /// <param name="url">地址</param>
        public static bool IsHttp(string url)
        {
            if (string.IsNullOrEmpty(url)) return false;
            url = url.Trim();
            return url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 客户端是否为手机等移动设备(按User-Agent判断)
        /// </summary>
        public static bool IsMobile()
        {
            HttpContext context = HttpContext.Current;
            if (context == null) return false;
            string agent = (context.Request.UserAgent ?? string.Empty).ToLower();
            if (agent == string.Empty) return false;
            // Each key is matched as a substring of the lowercased agent, so any agent containing
            // "mobile" or "android" counts, which takes in many tablets too.
            string[] keys = { "android", "iphone", "ipod", "windows phone", "windows ce", "mobile", "symbian", "blackberry", "opera mini", "ucweb", "midp", "nokia" };
            foreach (string key in keys)
                if (agent.IndexOf(key) > -1) return true;
            return false;
        }
        #endregion

        #region 网址
        /// <summary>
        /// 当前请求的完整网址(浏览器请求的原始地址,非重写后的地址)
        /// </summary>
        public static string Url()
        {
            HttpRequest request = HttpContext.Current.Request;
            return request.Url.Scheme + "://" + request.Url.Authority + request.RawUrl;
        }

        /// <summary>
        /// 当前请求的原始地址(不含域名,如 "/member/index.html?a=1")
        /// </summary>
        public static string UrlRaw()
        {
            return HttpContext.Current.Request.RawUrl;
        }

        /// <summary>
        /// 当前请求的参数部分(含"?",没有参数时为空字符串)
        /// </summary>
        public static string UrlQuerys()
        {
            return HttpContext.Current.Request.Url.Query;
        }

        /// <summary>
        /// 当前请求所在的网站一级目录名(小写,如后台目录 "admins";在根目录时为空字符串)
        /// </summary>
        public static string UrlDir()
        {
            // The value looks like "~/admins/index.aspx"; trimming gives "admins/index.aspx",
            // whose first segment "admins" is returned. A file at the root such as
            // "~/default.aspx" has no further '/', so the result is empty.
            string path = HttpContext.Current.Request.AppRelativeCurrentExecutionFilePath ?? string.Empty;
            path = path.TrimStart('~').TrimStart('/');
            int index = path.IndexOf('/');
            return index > 0 ? path.Substring(0, index).ToLower() : string.Empty;
        }

        /// <summary>
        /// 网址中文件的扩展名(含".",小写;去掉参数部分,没有时为空字符串)
        /// </summary>
        /// <param name="url">网址</param>
        public static string UrlType(string url)
        {
            if (string.IsNullOrEmpty(url)) return string.Empty;
            // Query and fragment go first so a dot inside them is not taken for the extension.
            // "/a/b.HTML?x=1.2" gives ".html"; "/v1.2/page" gives empty because only the last
            // segment "page" is searched.
            int index = url.IndexOfAny(new char[] { '?', '#' });
            if (index > -1) url = url.Substring(0, index);
            string name = url.Substring(url.LastIndexOf('/') + 1);
            int dot = name.LastIndexOf('.');
            return dot > -1 ? name.Substring(dot).ToLower() : string.Empty;
        }

        /// <summary>
        /// URL解码(UTF-8)
        /// </summary>
        public static string UrlDecode(string s)
        {
            // HttpUtility decodes '+' as a space, matching UrlEncode below, which writes a space
            // as '+' rather than %20; null is treated as empty.
            return HttpUtility.UrlDecode(s ?? string.Empty);
        }

        /// <summary>
        /// URL编码(UTF-8)
        /// </summary>
        public static string UrlEncode(string s)
        {
            return HttpUtility.UrlEncode(s ?? string.Empty);
        }

        /// <summary>
        /// HTML编码
        /// </summary>
        public static string HtmlEncode(string s)
        {
            return HttpUtility.HtmlEncode(s ?? string.Empty);
        }
        #endregion
    }
}
