/*
 * Builds static HTML copies of the site's dynamic pages. Init proceeds only when UrlType is html,
 * html_aspx or html_rewrite, then dispatches on the datatype query value, and an unknown datatype
 * returns an empty string. The page step returns "dynamic,static" URL pairs, each followed by |,
 * with mobile twins when mobile is enabled. The pairs cover home pages, menu pages, every numbered
 * list page and detail pages. The create step renders one such pair by fetching the dynamic page
 * through ConfigBase.Domain and writing it under the site root.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.IO;
using System.Text;
namespace peldarel.start
{
    /// <summary>
    /// 网站静态生成类
    /// </summary>
    public class MyHtmlCreate
    {
        /// <summary>
        /// 初始页面事件
        /// </summary>
        public string Init()
        {
            string topageJscript; 
            switch (ConfigBase.Entity.UrlType)
            {
                case "html":
                case "html_aspx":
                case "html_rewrite":
                    break;
                default:
                    return "Error: 当前动态URL,不能生成静态文件,如需更改,联系技术修改.";
            }
            topageJscript = string.Empty;
            switch (UtilsRequest.QueryString("datatype"))
            {
                case "create": //生成
                    topageJscript = GetCreate();
                    break;
                case "page": //构建
                    topageJscript = GetPage();
                    break;
                case "delete": //删除
                    topageJscript = DeleteHtml(); 
                    break;
            }
            return topageJscript;
        }

        private string GetPage()
        {
            StringBuilder sb = new StringBuilder();
            // The default language is passed to TagUrl as an empty string, and every other code is
            // passed as is.
            string langs = UtilsString.LastCharClear(UtilsRequest.QueryString("languages"));    
            string lang = string.Empty;
            int menuid = UtilsRequest.QueryInt("menuid");
            int limit = UtilsRequest.QueryInt("limit");

            IList<ModelModuleMenu> menuList; 
            ModelModuleMenu menu; 
            IList<ModelModuleCategory> categorylist;
            foreach (string item in UtilsString.Split(langs))
            {
                if (item == Config.EntityConfigSetting().LanguageDef) lang = string.Empty; else lang = item;
                // With menuid 0, the list holds the home page and the main page of each menu that
                // has both a module name and an html path. A menu id lists that menu's list and
                // detail pages, but only when UrlType is exactly html; html_aspx and html_rewrite
                // yield nothing here.
                if (menuid == 0)
                {
                    sb.Append(TagUrl.AspxIndex(lang) + "," + TagUrl.HtmlIndex(lang) + "|");
                    menuList = DAL.ModuleMenu.List(DAL.Common.SqlWhereMenu(""), "", "");
                    foreach (ModelModuleMenu item1 in menuList)
                    {
                        menu = item1;
                        if (menu.MenuModuleName != string.Empty && menu.MenuHtml != string.Empty)
                            sb.Append(TagUrl.AspxMain(menu.MenuHtml, menu.MenuID, lang) + "," + TagUrl.HtmlMain(menu.MenuHtml, lang) + "|");
                    }
                    if (ConfigBase.Entity.IsMobile)
                    {
                        sb.Append(TagUrl.AspxMobileIndex(lang) + "," + TagUrl.HtmlMobileIndex(lang) + "|");
                        foreach (ModelModuleMenu item1 in menuList)
                        {
                            menu = item1;
                            if (menu.MenuModuleName != string.Empty && menu.MenuHtml != string.Empty)
                             sb.Append(TagUrl.AspxMobileMain(menu.MenuHtml, menu.MenuID, lang) + "," + TagUrl.HtmlMobileMain(menu.MenuHtml, lang) + "|");
                        }
                    }
                }
                else
                {
                    menu = DAL.ModuleMenu.Entity(menuid);
                    if (menu.MenuID > 0)
                    {
                        if (menu.MenuHtml != string.Empty && ConfigBase.Entity.UrlType == "html")
                        {
                            // The category query receives the raw language code item, while the
                            // URLs use lang, which is empty for the default language.
                            categorylist = DAL.ModuleCategory.List(DAL.Common.SqlWhereCategory("1", item, menu.MenuID, 0, 0, "", ""), "", "");
                            sb.Append(GetList(menu, 0, lang));
                            if (categorylist.Count > 0)
                            {
                                foreach (ModelModuleCategory category in categorylist)
                                    sb.Append(GetList(menu, category.CategoryID, lang));
                            }
                            sb.Append(GetInfo(menu.MenuID, lang, limit));
                        }
                    }
                }
            }
            return sb.ToString();
        }
        private string GetList(ModelModuleMenu item, int categoryid, string language)
        {
            StringBuilder sb = new StringBuilder();
            // The page count comes from value="CmsPageCount=N" in the first list page and defaults
            // to 1 when absent or not a number. With N = 3, pages 1 to 3 are emitted. The mobile
            // list is fetched and counted separately.
            string html = UtilsFile.ReaderWebHtml(ConfigBase.Domain + TagUrl.AspxList(item.MenuHtml, item.MenuID, categoryid, 1, language));
            int count = UtilsAs.AsInt(UtilsRegex.RegexMatching(html, "(?is)(?<=value=[\"]CmsPageCount=)[^\"]*"), 1);
            for (int i = 1; i <= count; i++)
                sb.Append(TagUrl.AspxList(item.MenuHtml, item.MenuID, categoryid, i, language) + "," + TagUrl.HtmlList(item.MenuHtml, categoryid, i, language) + "|");
            if (ConfigBase.Entity.IsMobile)
            {
                html = UtilsFile.ReaderWebHtml(ConfigBase.Domain + TagUrl.AspxMobileList(item.MenuHtml, item.MenuID, categoryid, 1, language));
                count = UtilsAs.AsInt(UtilsRegex.RegexMatching(html, "(?is)(?<=value=[\"]CmsPageCount=)[^\"]*"), 1);
                for (int i = 1; i <= count; i++)
                    sb.Append(TagUrl.AspxMobileList(item.MenuHtml, item.MenuID, categoryid, i, language) + "," + TagUrl.HtmlMobileList(item.MenuHtml, categoryid, i, language) + "|");
            }
            return sb.ToString();
        }
        public string GetInfo(int menuid, string language, int limit)
        {
            ModelModuleMenu modelMenu = DAL.ModuleMenu.Entity(menuid);
            StringBuilder sb = new StringBuilder();
            if (modelMenu.MenuID > 0 && modelMenu.MenuHtml != string.Empty)
            {
                IList<int> list = new List<int>();
                // The SQL filters substitute the default language for an empty one, while the URLs
                // below keep language unchanged; limit is passed as the row limit text.
                string lang = language == string.Empty ? Config.EntityConfigSetting().LanguageDef : language, top = limit.ToString();
                // Each module name selects a table and id column; any other module leaves the list
                // empty, so nothing is emitted.
                switch (modelMenu.MenuModuleName)
                {
                    case "单篇文章":
                        list = DAL.DBAccess.ListInt("ModuleArticle", "ID", DAL.Common.SqlWhereArticle(lang, modelMenu.MenuID, 0, 0, "", ""), top);
                        break;
                    case "新闻图片":
                        list = DAL.DBAccess.ListInt("ModuleNews", "ID", DAL.Common.SqlWhereNews("", lang, modelMenu.MenuID, 0, 0, "", ""), top);
                        break;
                    case "产品展示":
                        list = DAL.DBAccess.ListInt("ModuleProduct", "ID", DAL.Common.SqlWhereProduct("", lang, modelMenu.MenuID, 0, 0, "", ""), top);
                        break;
                    case "文件下载":
                        list = DAL.DBAccess.ListInt("ModuleFile", "ID", DAL.Common.SqlWhereFile("", lang, modelMenu.MenuID, 0, 0, "", ""), top);
                        break;
                    case "人才招聘":
                        list = DAL.DBAccess.ListInt("ModuleHr", "HrID", DAL.Common.SqlWhereHr(lang, modelMenu.MenuID, 0, "", ""), top);
                        break;
                }
                if (list != null && list.Count > 0)
                {
                    foreach (int id in list)
                    {
                        sb.Append(TagUrl.AspxInfo(modelMenu.MenuHtml, id, language) + "," + TagUrl.HtmlInfo(modelMenu.MenuHtml, id, language) + "|");
                    }
                    // All desktop detail pairs are emitted before the mobile ones.
                    if (ConfigBase.Entity.IsMobile)
                    {
                        foreach (int id in list)
                        {
                            sb.Append(TagUrl.AspxMobileInfo(modelMenu.MenuHtml, id, language) + "," + TagUrl.HtmlMobileInfo(modelMenu.MenuHtml, id, language) + "|");
                        }
                    }
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 单个页面生成静态页面
        /// </summary>
        /// <returns></returns>
        public string GetCreate()
        {
            // The form value url must be one "dynamic,static" pair from the page step. Success
            // returns an empty string, and every failure returns an error line with the
            // HTML-encoded dynamic URL.
            string strVal = UtilsRequest.FormString("url");
            if (strVal != string.Empty)
            {
                string[] arr = strVal.Split(',');
                try
                {
                    if (arr.Length == 2)
                    {
                        string root = UtilsRequest.MapPath();
                        string target = root + arr[1];
                        // Rejects static paths that resolve outside the site root, such as
                        // /../x.html.
                        if (!IsInsideRoot(root, target))
                            return "<span>Error:</span>页面 " + HttpUtility.HtmlEncode(strVal.Split(',')[0]) + " 生成出错，异常提示：错误的生成地址。<br />";
                        string html = UtilsFile.ReaderWebHtml(ConfigBase.Domain + arr[0]);
                        // An empty fetch counts as a failure and writes nothing, so any existing
                        // file is left in place.
                        if (html != string.Empty) UtilsFile.HtmlCodeWrite(target, html);
                        else return "<span>Error:</span>页面 " + HttpUtility.HtmlEncode(arr[0]) + " 生成出错，异常提示：页面读取失败。<br />";
                    }
                    else
                        return "<span>Error:</span>页面 " + HttpUtility.HtmlEncode(strVal.Split(',')[0]) + " 生成出错，异常提示：错误的生成地址。<br />";
                }
                catch (Exception Err)
                {
                    return "<span>Error:</span>页面" + HttpUtility.HtmlEncode(strVal.Split(',')[0]) +
                            "生成出错，异常提示:" + Err.Message + "。<br />";
                }
                return string.Empty;
            }
            else
            {
                return "<span>Error:</span>未找到生成文件，生成中止。<br />";
            }
        }
        private string DeleteHtml()
        {
            // Delegates entirely to DAL.Sys.InitWebSite and reports nothing back.
            DAL.Sys.InitWebSite();
            return string.Empty;
        }
        private static bool IsInsideRoot(string root, string path)
        {
            // The base gets exactly one trailing separator, so a sibling such as site2 next to
            // root site does not pass. The comparison ignores case. An empty root means the
            // current directory, with the path prefixed by a dot.
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(root) ? "." : root)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(string.IsNullOrEmpty(root) ? "." + path : path);
            return full.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }
    }
}
