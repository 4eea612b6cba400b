/*
 * Builds the ordered list of URL rewrite rules and keeps it in the cache. GetConfig returns the
 * collection cached under the given key, or builds it in this order: desktop rules, then mobile
 * rules under a configurable prefix, then language-prefixed desktop and mobile rules.
 * UrlRewriter.UrlRewrite anchors each pattern, matches it without regard to case and stops at the
 * first match. Because of that, the order of the Add calls decides which page handles a path.
 */
namespace peldarel.start
{
    #region 引用命名空间
    using System;
    using System.Xml.Serialization;
    using System.Web;
    #endregion

    [Serializable, XmlRoot("RewriterConfig")]
    public class RewriterConfiguration
    {
        public static RewriterRuleCollection GetConfig(string cache, string filename)
        {
            // The as-cast yields null both for a missing entry and for an object of another type
            // stored under the key, and either case triggers a full rebuild.
            RewriterRuleCollection cached = HttpContext.Current.Cache[cache] as RewriterRuleCollection;
            if (cached == null)
            {
                RewriterRuleCollection rules = new RewriterRuleCollection();
                //=========================================静态化代码==========================================
                //订阅
                rules.Add("~/rss/", "~/web/rss.aspx");
                string r;
                // Each name becomes its own rule. For example, login gives ~/login.(html|aspx)
                // mapped to web_system.aspx?s=login, so /login.html and /login.aspx both reach the
                // system page.
                string[] ruleSystem = UtilsString.Split("contact|onlineorder|sitemap|login|register|backpwd|shopcart|shopaddress|shoppayment|shopsuccess", '|');
                for (int i = 0; i < ruleSystem.Length; i++)
                {
                    r = ruleSystem[i];
                    rules.Add("~/" + r + ".(html|aspx)", "~/web/web_system.aspx?s=" + r);
                }

                string[] rmember = UtilsString.Split("index|updateedit|updatepwd|updateaddress|logout|collection|shopindent|shopindentinfo|shopaddress|shopaddressinfo", '|');
                for (int i = 0; i < rmember.Length; i++)
                {
                    r = rmember[i];
                    // index is handled separately so the bare member root, with or without a
                    // trailing slash, opens the member index. Other names need /member/<name>.html
                    // or .aspx.
                    if (r == "index")
                        rules.Add("~/member(/?)", "~/web/web_member.aspx?s=" + r);
                    else
                        rules.Add("~/member/" + r + ".(html|aspx)", "~/web/web_member.aspx?s=" + r);
                }
                // Posts to action_<type> pages reach WebAction with type set; for example,
                // /action_login.html gives type=login.
                rules.Add("~/action_([\\w]+).(html|aspx)", "~/web/web_action.aspx?type=$1");
                // The list rules differ by how many numeric parts follow list. One part gives
                // menuid, two add page, and three give menuid, categoryid and page and go to
                // web_list instead of web_main. Patterns are anchored and [\\w] excludes the
                // hyphen, so news-list3.html matches only the first of them.
                rules.Add("~/([\\w]+)-list([0-9]+).(html|aspx)", "~/web/web_main.aspx?s=$1&menuid=$2");
                rules.Add("~/([\\w]+)-list([0-9]+)-([0-9]+).(html|aspx)", "~/web/web_main.aspx?s=$1&menuid=$2&page=$3");
                rules.Add("~/([\\w]+)-list([0-9]+)-([0-9]+)-([0-9]+).(html|aspx)", "~/web/web_list.aspx?s=$1&menuid=$2&categoryid=$3&page=$4");
                rules.Add("~/([\\w]+)-search([0-9]+)-([0-9]+)-([0-9]+).(html|aspx)", "~/web/web_search.aspx?s=$1&menuid=$2&categoryid=$3&page=$4");
                // With application path /, the request /about-id5.html matches here, and the regex
                // replace gives ~/web/web_info.aspx?s=about&id=5, which resolves to
                // /web/web_info.aspx?s=about&id=5.
                rules.Add("~/([\\w]+)-id([0-9]+).(html|aspx)", "~/web/web_info.aspx?s=$1&id=$2");
                //=========================================手机移动端静态化代码==========================================
                string mHost = string.Empty;
                // When MobileHost is empty, the mobile rules sit under ~/m/; otherwise
                // MobileDomain is the prefix. ResolveUrl only rewrites strings that begin with ~,
                // so that prefix goes into the pattern unchanged.
                if (ConfigBase.Entity.MobileHost == string.Empty)
                    mHost = "~/m/";
                else
                    mHost = ConfigBase.Entity.MobileDomain;
                // Maps the mobile root itself, such as /m/ with the default prefix, to the mobile
                // home page.
                rules.Add(mHost, "~/web/mobile_default.aspx");
                ruleSystem = UtilsString.Split("contact|onlineorder|sitemap|login|register|backpwd|shopcart|shopaddress|shoppayment|shopsuccess", '|');
                for (int i = 0; i < ruleSystem.Length; i++)
                {
                    r = ruleSystem[i];
                    rules.Add(mHost + r + ".(html|aspx)", "~/web/mobile_system.aspx?s=" + r);
                }
                // Mobile rules come before the language rules. With the default prefix,
                // /m/news-list3.html therefore reaches mobile_main; otherwise the later language
                // rule would match first and read m as the language and news as s.
                rules.Add(mHost + "([\\w]+)-list([0-9]+).(html|aspx)", "~/web/mobile_main.aspx?s=$1&menuid=$2");
                rules.Add(mHost + "([\\w]+)-list([0-9]+)-([0-9]+).(html|aspx)", "~/web/mobile_main.aspx?s=$1&menuid=$2&page=$3");
                rules.Add(mHost + "([\\w]+)-list([0-9]+)-([0-9]+)-([0-9]+).(html|aspx)", "~/web/mobile_list.aspx?s=$1&menuid=$2&categoryid=$3&page=$4");
                rules.Add(mHost + "([\\w]+)-search([0-9]+)-([0-9]+)-([0-9]+).(html|aspx)", "~/web/mobile_search.aspx?s=$1&menuid=$2&categoryid=$3&page=$4");
                rules.Add(mHost + "([\\w]+)-id([0-9]+).(html|aspx)", "~/web/mobile_info.aspx?s=$1&id=$2");
                //语言选项
                rules.Add("~/(cn|en|zh)/", "~/default.aspx?language=$1");
                rules.Add("~/([\\w]+)/([\\w]+)-list([0-9]+).(html|aspx)", "~/web/web_main.aspx?language=$1&s=$2&menuid=$3");
                rules.Add("~/([\\w]+)/([\\w]+)-list([0-9]+)-([0-9]+).(html|aspx)", "~/web/web_main.aspx?language=$1&s=$2&menuid=$3&page=$4");
                rules.Add("~/([\\w]+)/([\\w]+)-list([0-9]+)-([0-9]+)-([0-9]+).(html|aspx)", "~/web/web_list.aspx?language=$1&s=$2&menuid=$3&categoryid=$4&page=$5");
                rules.Add("~/([\\w]+)/([\\w]+)-search([0-9]+)-([0-9]+)-([0-9]+).(html|aspx)", "~/web/web_search.aspx?language=$1&s=$2&menuid=$3&categoryid=$4&page=$5");
                rules.Add("~/([\\w]+)/([\\w]+)-id([0-9]+).(html|aspx)", "~/web/web_info.aspx?language=$1&s=$2&id=$3");

                // With the default prefix, /m/en/news-id5.html gives
                // mobile_info.aspx?language=en&s=news&id=5.
                rules.Add(mHost + "(cn|en|zh)/", "~/web/mobile_default.aspx?language=$1");
                rules.Add(mHost + "([\\w]+)/([\\w]+)-list([0-9]+).(html|aspx)", "~/web/mobile_main.aspx?language=$1&s=$2&menuid=$3");
                rules.Add(mHost + "([\\w]+)/([\\w]+)-list([0-9]+)-([0-9]+).(html|aspx)", "~/web/mobile_main.aspx?language=$1&s=$2&menuid=$3&page=$4");
                rules.Add(mHost + "([\\w]+)/([\\w]+)-list([0-9]+)-([0-9]+)-([0-9]+).(html|aspx)", "~/web/mobile_list.aspx?language=$1&s=$2&menuid=$3&categoryid=$4&page=$5");
                rules.Add(mHost + "([\\w]+)/([\\w]+)-search([0-9]+)-([0-9]+)-([0-9]+).(html|aspx)", "~/web/mobile_search.aspx?language=$1&s=$2&menuid=$3&categoryid=$4&page=$5");
                rules.Add(mHost + "([\\w]+)/([\\w]+)-id([0-9]+).(html|aspx)", "~/web/mobile_info.aspx?language=$1&s=$2&id=$3");
                // The finished collection is stored under the same cache key together with the
                // path from Config.FilePath("ConfigBase"). Later calls return it while that cache
                // entry exists.
                UtilsCache.Add(cache, rules, Config.FilePath("ConfigBase"));
                return rules;
            }
            else
            {
                return cached;
            }
        }
    }
}
