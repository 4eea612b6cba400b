/*
 * Keeps the chosen language for the public site and for the admin area in two separate cookies,
 * and builds language-specific URL and template-path parts. Init and AdminInit seed a cookie with
 * the configured default language only when none exists. AdminSet replaces the admin value. For
 * the site, Value prefers an explicit argument, then the language query-string parameter, then the
 * cookie.
 */
using System.Web;

namespace peldarel.start
{
    /// <summary>
    /// MyLanguages 多语言操作
    /// </summary>
    public class MyLanguages
    {
        /// <summary>
        /// Two cookie names let the admin language and the site language be chosen independently.
        /// </summary>
        private const string _CookieNameWeb = "mylanguageweb";
        private const string _CookieNameAdmin = "mylanguageadmin";
        #region#Admin
        /// <summary>
        /// 初始化
        /// </summary>
        public static void AdminInit()
        {
            if (!UtilsCookie.Exists(_CookieNameAdmin))
                UtilsCookie.Add(_CookieNameAdmin, Config.EntityConfigSetting().LanguageDef, 0);
        }
        /// <summary>
        /// 设置
        /// </summary>
        public static void AdminSet(string val)
        {
            // The cookie is deleted before it is added, so any earlier value is replaced.
            if (UtilsCookie.Exists(_CookieNameAdmin)) UtilsCookie.Delete(_CookieNameAdmin);
            UtilsCookie.Add(_CookieNameAdmin, val, 0);
        }
        /// <summary>
        /// 读取
        /// </summary>
        public static string AdminGet()
        {
            return UtilsCookie.Value(_CookieNameAdmin);
        }
        #endregion
        #region#Web
        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init()
        {
            if (!UtilsCookie.Exists(_CookieNameWeb))
                UtilsCookie.Add(_CookieNameWeb, Config.EntityConfigSetting().LanguageDef, 0);
        }
        /// <summary>
        /// 模板路径
        /// </summary>
        public static string TemplatesPath(bool isPC)
        {
            // && binds tighter than ||, so each device type checks its own flag. When that flag is
            // on, the query-string language is passed with "/" to UtilsString.BuilderBefore;
            // otherwise the result is empty.
            if (isPC && ConfigBase.Entity.IsTemplatesItem || !isPC && ConfigBase.Entity.IsTemplatesMobileItem)
                return UtilsString.BuilderBefore(UtilsRequest.QueryString("language"), "/");
            else return string.Empty;
        }
        /// <summary>
        /// 模板路径
        /// </summary>
        public static string TemplatesPathMobile()
        {
            // Behaves like TemplatesPath(false).
            if (ConfigBase.Entity.IsTemplatesMobileItem)
                return UtilsString.BuilderBefore(UtilsRequest.QueryString("language"), "/");
            else return string.Empty;
        }
        /// <summary>
        /// 设置
        /// </summary>
        public static string Value(string language)
        {
            // An explicit argument wins, then the query string, then the site cookie.
            if (language != string.Empty) return language;
            else if (UtilsRequest.QueryString("language") != string.Empty) return UtilsRequest.QueryString("language");
            else return UtilsCookie.Value(_CookieNameWeb);
        }
        /// <summary>
        /// 多语言访问
        /// </summary>
        public static string Url(string language)
        {
            // An empty argument falls back to the query-string language.
            if (language == string.Empty) language = UtilsRequest.QueryString("language");
            return UtilsString.BuilderBefore(language, "/");
        }
        /// <summary>
        /// 多语言加?或&
        /// </summary>
        public static string UrlParm(string language)
        {
            // Passes the language to UtilsString.BuilderAfter with the format language={0}&.
            return UtilsString.BuilderAfter("language={0}&", language);
        }
        #endregion
    }
}
