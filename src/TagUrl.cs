/*
 * Builds every link the site emits, for desktop and mobile, in the form chosen by
 * ConfigBase.Entity.UrlType. The Url* methods switch on that setting: "aspx" gives dynamic .aspx
 * paths, the rewrite modes give the same patterns ending in .html, and "html" (and "html_aspx" in
 * some methods) hands off to the Html* methods, which build static-file paths under a folder per
 * menu. Any UrlType value not listed, including null, falls through to the .aspx form. The Aspx*
 * methods build query-string links to the real pages under web/. UrlSystem turns link text stored
 * by editors into one of these URLs. Apart from configuration and the current request's query
 * string, the methods share no state.
 */
using System;
using System.Web;
using peldarel.start;
using peldarel.start.DAL;

namespace peldarel.start
{
	/// <summary>
	/// UrlRewrite方式生成静态页面
	/// </summary>
	public class TagUrl
	{
		#region 获取跳转URL=====================================
		/// <summary>
		/// 获取系统栏目URL
		/// </summary>
		/// <returns></returns>
		public static string UrlPage(string html)
		{
			// "aspx" gives an .aspx page and the four other known modes give .html; with UrlType
			// "html", html "contact" becomes Domain + "contact.html".
			switch(ConfigBase.Entity.UrlType){
			case "aspx":
				return ConfigBase.Domain+html+".aspx";
            case "rewrite":
            case "html":
			case "html_rewrite":
			case "html_aspx":
				return ConfigBase.Domain+html+".html";
			}
			// Reached when UrlType matches no case label, including null, since a string switch
			// with no case null matches nothing.
			return ConfigBase.Domain+html+".aspx";
		}
        /// <summary>
        /// 获取会员中心URL
        /// </summary>
        /// <returns></returns>
        public static string UrlMember(string html)
        {
            // Empty or "index" returns the member folder with a trailing slash and no file name,
            // so no extension rule is applied to it.
            if (html == "" || html == "index")
            {
                return ConfigBase.Domain + "member/";
            }
            switch (ConfigBase.Entity.UrlType)
            {
                case "aspx":
                    return ConfigBase.Domain + "member/" + html + ".aspx";
                case "rewrite":
                case "html":
                case "html_rewrite":
                case "html_aspx":
                    return ConfigBase.Domain + "member/" + html + ".html";
            }
            return ConfigBase.Domain + "member/" + html + ".aspx";
        }
        /// <summary>
        /// 获取RSS生成URL
        /// </summary>
        /// <returns></returns>
        public static string UrlRss()
        {
            return ConfigBase.Domain + "rss/";
        }
		/// <summary>
		/// 获取栏目首页URL
		/// </summary>
		/// <returns></returns>
		public static string UrlMain(string menuHtml,int menuID)
		{
			// "html_rewrite" has no case here, so it gets the .aspx form from the final return.
			// "html" and "html_aspx" drop menuID: menuHtml "news", menuID 5 gives
			// "news/index.html" instead of "news-list5.aspx".
			switch(ConfigBase.Entity.UrlType){
			case "aspx":
                return ConfigBase.Domain + MyLanguages.Url("") + menuHtml + "-list" + menuID + ".aspx";
			case "html":
			case "html_aspx":
                return ConfigBase.Domain + HtmlMain(menuHtml, "");
			case "rewrite":
                return ConfigBase.Domain + MyLanguages.Url("") + menuHtml + "-list" + menuID + ".html";
			}
            return ConfigBase.Domain + MyLanguages.Url("") + menuHtml + "-list" + menuID + ".aspx";
		}
		/// <summary>
		/// 获取栏目列表URL
		/// </summary>
		/// <returns></returns>
		public static string UrlList(string menuHtml,int menuID,int categoryid,int page)
		{
			// Here "html_aspx" is grouped with "aspx". With menuHtml "news", menuID 5, categoryid
			// 2 and page 3, dynamic modes give "news-list5-2-3.aspx"; "html" gives
			// "news/list2-3.html" through HtmlList, leaving out menuID.
			switch(ConfigBase.Entity.UrlType){
			case "aspx":
			case "html_aspx":
                return ConfigBase.Domain + MyLanguages.Url("") + menuHtml + "-list" + menuID + "-" + categoryid + "-" + page + ".aspx";
			case "html":
                return ConfigBase.Domain + HtmlList(menuHtml, categoryid, page, "");
			case "html_rewrite":
			case "rewrite":
                return ConfigBase.Domain + MyLanguages.Url("") + menuHtml + "-list" + menuID + "-" + categoryid + "-" + page + ".html";
			}
            return ConfigBase.Domain + MyLanguages.Url("") + menuHtml + "-list" + menuID + "-" + categoryid + "-" + page + ".aspx";
		}
        /// <summary>
        /// 获取栏目列表URL-带参数(地址中的参数1表示页码必须保留)
        /// </summary>
        /// <returns></returns>
        public static string UrlListPage(int _menuid,int _categoryid)
        {
            // Returns a format template with {0} in place of the page number, to be filled by
            // string.Format. The menu, category and path name come from the query string
            // ("menuid", "categoryid", "s") when "s" is present; the arguments are used only when
            // "s" is empty.
            int _menuid1 = UtilsRequest.QueryInt("menuid");
            int _categoryid1 = UtilsRequest.QueryInt("categoryid");
            string _menuHtml=UtilsRequest.QueryString("s");
            // With no "s" in the query, the path name is read from the menu record for _menuid,
            // and both ids are replaced by the arguments, so query values are never mixed with
            // argument values.
            if (_menuHtml == string.Empty) {
                _menuHtml = ModuleMenu.Entity(_menuid).MenuHtml;
                _menuid1 = _menuid;
                _categoryid1 = _categoryid;
            }
            // A positive category adds its own segment; zero or negative leaves it out. For menu
            // "news" with id 5, category 2 gives "news-list5-2-{0}.aspx" and category 0 gives
            // "news-list5-{0}.aspx".
            if (_categoryid1 > 0)
            {
                switch (ConfigBase.Entity.UrlType)
                {
                    case "aspx":
                    case "html_aspx":
                        return ConfigBase.Domain + MyLanguages.Url("") + _menuHtml + "-list" + _menuid1 + "-" + _categoryid1 + "-{0}.aspx"; 
                    case "html":
                        // The static form always has a category segment, so this branch and the
                        // "html" case below differ only in the value passed.
                        return ConfigBase.Domain+HtmlList(_menuHtml, _categoryid1, "");
                    case "html_rewrite":
                    case "rewrite":
                        return ConfigBase.Domain + MyLanguages.Url("") + _menuHtml + "-list" + _menuid1 + "-" + _categoryid1 + "-{0}.html";
                }
                return ConfigBase.Domain + MyLanguages.Url("") + _menuHtml + "-list" + _menuid1 + "-" + _categoryid1 + "-{0}.aspx"; 
            }
            else
            { 
                switch (ConfigBase.Entity.UrlType)
                {
                    case "aspx":
                    case "html_aspx":
                        return ConfigBase.Domain + MyLanguages.Url("") + _menuHtml + "-list" + _menuid1 + "-{0}.aspx";
                    case "html":
                        // Category 0 or less still goes into the static name, e.g.
                        // "news/list0-{0}.html".
                        return ConfigBase.Domain + HtmlList(_menuHtml, _categoryid1, "");
                    case "html_rewrite":
                    case "rewrite":
                        return ConfigBase.Domain + MyLanguages.Url("") + _menuHtml + "-list" + _menuid1 + "-{0}.html";
                }
                return ConfigBase.Domain + MyLanguages.Url("") + _menuHtml + "-list" + _menuid1 + "-{0}.aspx";
            }
            
        }
        /// <summary>
        /// 获取搜索列表URL
        /// </summary>
        /// <returns></returns>
        public static string UrlSearch(string menuHtml, int menuID, int categoryid, string title, int page)
        {
            // title is appended as given after "?key=". In "html" mode the result is the plain
            // static list page for categoryid and page, with menuID and title dropped, e.g.
            // "news/list2-1.html".
            switch (ConfigBase.Entity.UrlType)
            {
                case "aspx":
                case "html_aspx":
                    return ConfigBase.Domain + MyLanguages.Url("") + menuHtml + "-search" + menuID + "-" + categoryid + "-" + page + ".aspx?key=" + title;
                case "html":
                    return ConfigBase.Domain + HtmlList(menuHtml, categoryid, page, "");
                case "html_rewrite":
                case "rewrite":
                    return ConfigBase.Domain + MyLanguages.Url("") + menuHtml + "-search" + menuID + "-" + categoryid + "-" + page + ".html?key=" + title;
            }
            return ConfigBase.Domain + MyLanguages.Url("") + menuHtml + "-search" + menuID + "-" + categoryid + "-" + page + ".aspx?key=" + title;
        }
		/// <summary>
		/// 获取内容详细页URL
		/// </summary>
		/// <returns></returns>
		public static string UrlInfo(string menuHtml,int id)
		{
			// Detail link for one item: menuHtml "news", id 42 gives "news-id42.aspx",
			// "news-id42.html", or "news/id42.html" in "html" mode.
			switch(ConfigBase.Entity.UrlType){
			case "aspx":
			case "html_aspx":
                return ConfigBase.Domain + MyLanguages.Url("") + menuHtml + "-id" + id + ".aspx";
			case "html":
                return ConfigBase.Domain + HtmlInfo(menuHtml, id, "");
			case "html_rewrite":
			case "rewrite":
                return ConfigBase.Domain + MyLanguages.Url("") + menuHtml + "-id" + id + ".html";
			}
            return ConfigBase.Domain + MyLanguages.Url("") + menuHtml + "-id" + id + ".aspx";
		}
        /// <summary>
        /// 获取信息详细页URL
        /// </summary>
        /// <returns></returns>
        public static string UrlInfoPage(string menuHtml, int id)
        {
            // Same choice of form as UrlInfo, but without the ConfigBase.Domain prefix.
            switch (ConfigBase.Entity.UrlType)
            {
                case "aspx":
                case "html_aspx":
                    return MyLanguages.Url("") + menuHtml + "-id" + id + ".aspx";
                case "html":
                    return HtmlInfo(menuHtml, id, "");
                case "html_rewrite":
                case "rewrite":
                    return MyLanguages.Url("") + menuHtml + "-id" + id + ".html";
            }
            return MyLanguages.Url("") + menuHtml + "-id" + id + ".aspx";
        }
        /// <summary>
        /// 获取动态页面的URL
        /// </summary>
        /// <returns></returns>
        public static string UrlAction(string type)
        {
            // Here "html" is grouped with the .aspx modes, so action pages stay .aspx except under
            // "rewrite" and "html_rewrite"; type "file" gives Domain + "action_file.aspx".
            switch (ConfigBase.Entity.UrlType)
            {
                case "html":
                case "html_aspx":
                case "aspx":
                    return ConfigBase.Domain + "action_" + type + ".aspx";
                case "rewrite":
                case "html_rewrite":
                    return ConfigBase.Domain + "action_" + type + ".html";
            }
            return ConfigBase.Domain + "action_" + type + ".aspx";
        }
		#endregion

		#region 获取跳转URL==================================
        #region Mobile
		/// <summary>
		/// 移动获取系统栏目URL
		/// </summary>
		/// <returns></returns>
		public static string UrlMobilePage(string html)
		{
			// Mobile counterpart of UrlPage on DomainMobile; the separate "rewrite" case returns
			// the same .html form as the html cases.
			switch(ConfigBase.Entity.UrlType){
			case "aspx":
				return ConfigBase.DomainMobile+html+".aspx";
			case "html":
			case "html_rewrite":
			case "html_aspx":
				return ConfigBase.DomainMobile+html+".html";
			case "rewrite":
				return ConfigBase.DomainMobile + html + ".html";
			}
			return ConfigBase.DomainMobile+html+".aspx";
		}
		/// <summary>
		/// 移动获取栏目首页URL
		/// </summary>
		/// <returns></returns>
		public static string UrlMobileMain(string menuHtml,int menuID)
		{
			// Unlike UrlMain, "html_rewrite" goes to the static form here.
			switch(ConfigBase.Entity.UrlType){
			case "aspx":
				return ConfigBase.DomainMobile+MyLanguages.Url("")+menuHtml+"-list"+menuID+".aspx";
			case "html":
			case "html_rewrite":
			case "html_aspx":
				// HtmlMobileMain adds an "m/" prefix, so the result is DomainMobile + "m/" +
				// language path + menu + "/index.html".
				return ConfigBase.DomainMobile+HtmlMobileMain(menuHtml,"");
			case "rewrite":
				return ConfigBase.DomainMobile+MyLanguages.Url("")+menuHtml+"-list"+menuID+".html";
			}
			return ConfigBase.DomainMobile+MyLanguages.Url("")+menuHtml+"-list"+menuID+".aspx";
		}
		/// <summary>
		/// 移动获取栏目列表URL
		/// </summary>
		/// <returns></returns>
		public static string UrlMobileList(string menuHtml,int menuID,int categoryid,int page)
		{
			// Same grouping as UrlList, but built on DomainMobile, with HtmlMobileList for the
			// static form.
			switch(ConfigBase.Entity.UrlType){
			case "aspx":
			case "html_aspx":
				return ConfigBase.DomainMobile+MyLanguages.Url("")+menuHtml+"-list"+menuID+"-"+categoryid+"-"+page+".aspx";
			case "html":
				return ConfigBase.DomainMobile+HtmlMobileList(menuHtml,categoryid,page,"");
			case "html_rewrite":
			case "rewrite":
				return ConfigBase.DomainMobile+MyLanguages.Url("")+menuHtml+"-list"+menuID+"-"+categoryid+"-"+page+".html";
			}
			return ConfigBase.DomainMobile+MyLanguages.Url("")+menuHtml+"-list"+menuID+"-"+categoryid+"-"+page+".aspx";
		}
		/// <summary>
		/// 移动获取栏目列表URL-带参数(地址中的参数1表示页码必须保留)
		/// </summary>
		/// <returns></returns>
		public static string UrlMobileListPage(int _menuid,int _categoryid)
		{
			// Mirrors UrlListPage: the query string wins when "s" is set, otherwise the arguments
			// and the menu record are used, and the result carries {0} for the page number.
			int _menuid1=UtilsRequest.QueryInt("menuid");
			int _categoryid1=UtilsRequest.QueryInt("categoryid");
			string _menuHtml=UtilsRequest.QueryString("s");
			if(_menuHtml==string.Empty){
				_menuHtml=peldarel.start.DAL.ModuleMenu.Entity(_menuid).MenuHtml;
				_menuid1=_menuid;
				_categoryid1=_categoryid;
			}
			// A positive category adds its segment; otherwise it is left out of the dynamic forms,
			// while the static form keeps it either way.
			if(_categoryid1>0){
				switch(ConfigBase.Entity.UrlType){
				case "aspx":
				case "html_aspx":
					return ConfigBase.DomainMobile+MyLanguages.Url("")+_menuHtml+"-list"+_menuid1+"-"+_categoryid1+"-{0}.aspx";
                case "html":
                    return ConfigBase.DomainMobile + HtmlMobileList(_menuHtml, _categoryid1, "");
				case "html_rewrite":
				case "rewrite":
					return ConfigBase.DomainMobile+MyLanguages.Url("")+_menuHtml+"-list"+_menuid1+"-"+_categoryid1+"-{0}.html";
				}
				return ConfigBase.DomainMobile+MyLanguages.Url("")+_menuHtml+"-list"+_menuid1+"-"+_categoryid1+"-{0}.aspx";
			}else{
				switch(ConfigBase.Entity.UrlType){
				case "aspx":
				case "html_aspx":
					return ConfigBase.DomainMobile+MyLanguages.Url("")+_menuHtml+"-list"+_menuid1+"-{0}.aspx";
                case "html":
                    return ConfigBase.DomainMobile + HtmlMobileList(_menuHtml, _categoryid1, "");
				case "html_rewrite":
				case "rewrite":
					return ConfigBase.DomainMobile+MyLanguages.Url("")+_menuHtml+"-list"+_menuid1+"-{0}.html";
				}
				return ConfigBase.DomainMobile+MyLanguages.Url("")+_menuHtml+"-list"+_menuid1+"-{0}.aspx";
			}
		}
		/// <summary>
		/// 移动获取搜索列表URL
		/// </summary>
		/// <returns></returns>
		public static string UrlMobileSearch(string menuHtml,int menuID,int categoryid,string title,int page)
		{
			// Mobile search: title is appended after "?key=" in the dynamic forms; "html" mode
			// returns the static mobile list page without menuID or title.
			switch(ConfigBase.Entity.UrlType){
			case "aspx":
			case "html_aspx":
				return ConfigBase.DomainMobile+MyLanguages.Url("")+menuHtml+"-search"+menuID+"-"+categoryid+"-"+page+".aspx?key="+title;
			case "html":
				return ConfigBase.DomainMobile+HtmlMobileList(menuHtml,categoryid,page,"");
			case "html_rewrite":
			case "rewrite":
				return ConfigBase.DomainMobile+MyLanguages.Url("")+menuHtml+"-search"+menuID+"-"+categoryid+"-"+page+".html?key="+title;
			}
			return ConfigBase.DomainMobile+MyLanguages.Url("")+menuHtml+"-search"+menuID+"-"+categoryid+"-"+page+".aspx?key="+title;
		}
		/// <summary>
		/// 移动获取内容详细页URL
		/// </summary>
		/// <returns></returns>
		public static string UrlMobileInfo(string menuHtml,int id)
		{
			// Mobile detail link: id 42 under "news" gives "news-id42.aspx", "news-id42.html", or
			// "m/…news/id42.html" through HtmlMobileInfo.
			switch(ConfigBase.Entity.UrlType){
			case "aspx":
			case "html_aspx":
				return ConfigBase.DomainMobile+MyLanguages.Url("")+menuHtml+"-id"+id+".aspx";
			case "html":
				return ConfigBase.DomainMobile+HtmlMobileInfo(menuHtml,id,"");
			case "html_rewrite":
			case "rewrite":
				return ConfigBase.DomainMobile+MyLanguages.Url("")+menuHtml+"-id"+id+".html";
			}
			return ConfigBase.DomainMobile+MyLanguages.Url("")+menuHtml+"-id"+id+".aspx";
		}
		#endregion
		#endregion

		#region 可直接调用到参数生成URL==========================
		/// <summary>
		/// 首页页面Url
		/// </summary>
		/// <returns></returns>
		public static string AspxIndex(string language){
			// The Aspx* methods return paths relative to the site, with no domain, pointing at the
			// real pages with their parameters in the query string; the language part comes from
			// MyLanguages.UrlParm.
			return "default.aspx?"+MyLanguages.UrlParm(language);
		}
        /// <summary>
        /// 系统栏目页面Url
        /// </summary>
        /// <returns></returns>
        public static string AspxSystem(string type, string language)
        {
            // "s=" is appended straight after UrlParm's output, with no "&" added here.
            return "web/web_system.aspx?" + MyLanguages.UrlParm(language) + "s=" + type;
        }
		/// <summary>
		/// 栏目首页页面Url
		/// </summary>
		/// <returns></returns>
		public static string AspxMain(string menuHtml,int menuID,string language)
		{
			// r is the current time as "hhmmss" on the 12-hour clock, e.g. 15:04:09 gives
			// "030409", so calls in different seconds produce different URLs; the value repeats
			// every 12 hours.
			return "web/web_main.aspx?"+MyLanguages.UrlParm(language)+"s="+menuHtml+"&menuid="+menuID+"&r="+System.DateTime.Now.ToString("hhmmss");
		}
		/// <summary>
		/// 栏目列表页面Url
		/// </summary>
		/// <returns></returns>
		public static string AspxList(string menuHtml,int menuID,int categoryid,int page,string language)
		{
			// Carries all four list parameters plus the same time-based r as AspxMain.
			return "web/web_list.aspx?"+MyLanguages.UrlParm(language)+"s="+menuHtml+"&menuid="+menuID+"&categoryid="+categoryid+"&page="+page+"&r="+System.DateTime.Now.ToString("hhmmss");
		}
		/// <summary>
		/// 内容详细页面Url
		/// </summary>
		/// <returns></returns>
		public static string AspxInfo(string menuHtml,int id,string language)
		{
			// Detail page link: menu path in "s", item in "id", plus r.
			return "web/web_info.aspx?"+MyLanguages.UrlParm(language)+"s="+menuHtml+"&id="+id+"&r="+System.DateTime.Now.ToString("hhmmss");
		}
		/// <summary>
		/// 移动首页页面Url
		/// </summary>
		/// <returns></returns>
		public static string AspxMobileIndex(string language){
			// Mobile home page; only the language parameters follow the "?".
			return "web/mobile_default.aspx?"+MyLanguages.UrlParm(language);
		}
        /// <summary>
        /// 移动系统栏目页面Url
        /// </summary>
        /// <returns></returns>
        public static string AspxMobileSystem(string type, string language)
        {
            // Like AspxSystem, with "s=" placed directly after the UrlParm output.
            return "web/mobile_system.aspx?" + MyLanguages.UrlParm(language) + "s=" + type;
        }
		/// <summary>
		/// 栏目首页页面Url
		/// </summary>
		/// <returns></returns>
		public static string AspxMobileMain(string menuHtml,int menuID,string language)
		{
			// Mobile column home with the same parameters and r value as AspxMain.
			return "web/mobile_main.aspx?"+MyLanguages.UrlParm(language)+"s="+menuHtml+"&menuid="+menuID+"&r="+System.DateTime.Now.ToString("hhmmss");
		}
		/// <summary>
		/// 移动栏目列表页面Url
		/// </summary>
		/// <returns></returns>
		public static string AspxMobileList(string menuHtml,int menuID,int categoryid,int page,string language)
		{
			// Mobile list page with menu, category, page and the time-based r.
			return "web/mobile_list.aspx?"+MyLanguages.UrlParm(language)+"s="+menuHtml+"&menuid="+menuID+"&categoryid="+categoryid+"&page="+page+"&r="+System.DateTime.Now.ToString("hhmmss");
		}
		/// <summary>
		/// 移动内容详细页面Url
		/// </summary>
		/// <returns></returns>
		public static string AspxMobileInfo(string menuHtml,int id,string language)
		{
			// Mobile detail page with the menu path, item id and r.
			return "web/mobile_info.aspx?"+MyLanguages.UrlParm(language)+"s="+menuHtml+"&id="+id+"&r="+System.DateTime.Now.ToString("hhmmss");
		}
		#endregion

		#region 可直接调用到参数生成HTML=========================
		/// <summary>
		/// 首页Html
		/// </summary>
		/// <returns></returns>
        public static string HtmlIndex(string language)
        {
            // The Html* methods return relative file paths, with no domain, under the folder
            // MyLanguages.Url gives for the language; the Url* methods call them with "" and add
            // the domain themselves.
            return MyLanguages.Url(language) + "index.html";
		}
        /// <summary>
        /// 系统栏目页Html
        /// </summary>
        /// <returns></returns>
        public static string HtmlSystem(string type, string language)
        {
            // type becomes the file name, e.g. "sitemap" gives "sitemap.html".
            return MyLanguages.Url(language) + type + ".html";
        }
        /// <summary>
        /// 栏目首页Html
        /// </summary>
        /// <returns></returns>
        public static string HtmlMain(string menuHtml, string language)
        {
            // Each menu gets its own folder, and its home page is index.html inside it.
            return MyLanguages.Url(language) + menuHtml + "/index.html";
        }
        /// <summary>
        /// 栏目列表Html
        /// </summary>
        /// <returns></returns>
        public static string HtmlList(string menuHtml, int categoryid, int page, string language)
        {
            // menuHtml "news", categoryid 2, page 3 gives "news/list2-3.html"; no menu id is part
            // of the static name.
            return MyLanguages.Url(language) + menuHtml + "/list" + categoryid + "-" + page + ".html";
        }
        /// <summary>
        /// 栏目列表Html带参数={0}
        /// </summary>
        /// <returns></returns>
        public static string HtmlList(string menuHtml, int categoryid, string language)
        {
            // Overload without a page: leaves {0} for string.Format, as used by UrlListPage.
            return MyLanguages.Url(language) + menuHtml + "/list" + categoryid + "-{0}.html";
        }
        /// <summary>
        /// 内容详细页Html
        /// </summary>
        /// <returns></returns>
        public static string HtmlInfo(string menuHtml, int id, string language)
        {
            // Detail files sit in the menu folder as "id" + id, e.g. "news/id42.html".
            return MyLanguages.Url(language) + menuHtml + "/id" + id + ".html";
        }
        /// <summary>
        /// 首页Html
        /// </summary>
        /// <returns></returns>
        public static string HtmlMobileIndex(string language)
        {
            // The mobile static paths put "m/" before the language segment, so mobile files form a
            // separate tree.
            return "m/" + MyLanguages.Url(language) + "index.html";
        }
        /// <summary>
        /// 系统栏目页Html
        /// </summary>
        /// <returns></returns>
        public static string HtmlMobileSystem(string type, string language)
        {
            // Same as HtmlSystem under the "m/" prefix.
            return "m/"+MyLanguages.Url(language) + type + ".html";
        }
        /// <summary>
        /// 栏目首页Html
        /// </summary>
        /// <returns></returns>
        public static string HtmlMobileMain(string menuHtml, string language)
        {
            // Mobile column home: "m/" + language path + menu folder + "/index.html".
            return "m/"+MyLanguages.Url(language) + menuHtml + "/index.html";
        }
        /// <summary>
        /// 栏目列表Html
        /// </summary>
        /// <returns></returns>
        public static string HtmlMobileList(string menuHtml, int categoryid, int page, string language)
        {
            // Same naming as HtmlList under "m/", e.g. "m/…news/list2-3.html".
            return "m/"+MyLanguages.Url(language) + menuHtml + "/list" + categoryid + "-" + page + ".html";
        }
        /// <summary>
        /// 栏目列表Html带参数={0}
        /// </summary>
        /// <returns></returns>
        public static string HtmlMobileList(string menuHtml, int categoryid, string language)
        {
            // Template form with {0} for the page, under "m/".
            return "m/"+MyLanguages.Url(language) + menuHtml + "/list" + categoryid + "-{0}.html";
        }
        /// <summary>
        /// 内容详细页Html
        /// </summary>
        /// <returns></returns>
        public static string HtmlMobileInfo(string menuHtml, int id, string language)
        {
            // Mobile detail file: "m/" + language path + menu + "/id" + id + ".html".
            return "m/"+MyLanguages.Url(language) + menuHtml + "/id" + id + ".html";
        }
		#endregion

		#region 其他URL处理==========================
		/// <summary>
		/// 系统连接调用
		/// </summary>
		/// <returns></returns>
		public static string UrlSystem(string href,bool isPc)
		{
			// An empty href links to the domain root of the chosen device.
			if(href==string.Empty){
				if(isPc)
					return ConfigBase.Domain;
				else
					return ConfigBase.DomainMobile;
			}
			//1)url地址格式
			if(UtilsRequest.IsHttp(href))return href;//http地址
			// Any "/" marks a site path, which gets the device domain in front. This test runs
			// before the named labels and the "|" syntax, so a value with a slash never reaches
			// them.
			if(href.IndexOf("/")>-1){
				if(isPc)
					return ConfigBase.Domain+href;
				else
					return ConfigBase.DomainMobile+href;
			}
			//2)系统地址
			if(isPc){
				// Fixed labels map to system pages through UrlPage, the member helpers or the
				// javascript: links; two labels lead to the same contact page.
				switch(href){
				case "网站首页":
					return ConfigBase.Domain;
				case "站点地图":
					return UrlPage("sitemap");
				case "联系我们":
				case "在线留言":
					return UrlPage("contact");
				case "在线订单":
					return UrlPage("onlineorder");
				case "登录页面":
					return UrlPage("login");
				case "注册页面":
					return UrlPage("register");
				case "设为首页":
					return UrlSetHomePage();
				case "加入收藏":
					return UrlAddFavorite();
				case "会员中心":
					return UrlMember("");
                case "会员订单":
                    return UrlMember("shopindent");
				}
				// "|" syntax is lowercased and split: 2 parts give a column home, 3 a list at page
				// 1, 4 a detail page using the fourth part as the id, ignoring the third.
				// "News|5|2" gives UrlList("news",5,2,1). A part that is not a number makes
				// int.Parse throw FormatException; other part counts, or an empty first part, fall
				// through.
				if(href.IndexOf("|")>-1){
					string[] parts=href.ToLower().Split('|');
					if(parts[0]!=string.Empty){
						if(parts.Length==2)
							return UrlMain(parts[0],int.Parse(parts[1]));
						else if(parts.Length==3)
							return UrlList(parts[0],int.Parse(parts[1]),int.Parse(parts[2]),1);
						else if(parts.Length==4)
                            return UrlInfo(parts[0], int.Parse(parts[3]));
					}
				}
			}else{
				// The mobile label set has no member-centre labels and only one of the two contact
				// labels, so those strings go on to the "|" test and, if no "|" is found, come
				// back unchanged.
				switch(href){
				case "网站首页":
					return ConfigBase.DomainMobile;
				case "站点地图":
					return UrlMobilePage("sitemap");
                case "在线留言":
					return UrlMobilePage("contact");
                case "在线订单":
                    return UrlMobilePage("onlineorder");
                case "登录页面":
                    return UrlMobilePage("login");
                case "注册页面":
                    return UrlMobilePage("register");
				case "设为首页":
					return UrlSetHomePage();
				case "加入收藏":
					return UrlAddFavorite();
				}
				// Same "|" parsing as the desktop branch, but on the mobile URL builders.
				if(href.IndexOf("|")>-1){
					string[] parts=href.ToLower().Split('|');
					if(parts[0]!=string.Empty){
						if(parts.Length==2)
							return UrlMobileMain(parts[0],int.Parse(parts[1]));
						else if(parts.Length==3)
							return UrlMobileList(parts[0],int.Parse(parts[1]),int.Parse(parts[2]),1);
						else if(parts.Length==4)
							return UrlMobileInfo(parts[0],int.Parse(parts[3]));
					}
				}
			}
			// Text that matched none of the forms above is returned as given.
			return href;
		}
        /// <summary>
        /// 文件下载
        /// </summary>
        /// <returns></returns>
        public static string UrlFile(int id)
        {
            // Builds on UrlAction, so the extension follows the mode: id 7 under "rewrite" gives
            // "action_file.html?id=7".
            return UrlAction("file") + "?id=" + id;
        }
		/// <summary>
		/// 前台设置首页
		/// </summary>
		/// <returns></returns>
		public static string UrlSetHomePage(){
			// A javascript: link with no domain; it calls a page function named SetHomePage, which
			// the page must define.
			return "javascript:SetHomePage(this)";
		}
		/// <summary>
		/// 前台加入收藏
		/// </summary>
		/// <returns></returns>
		public static string UrlAddFavorite(){
			// A javascript: link that calls AddFavorite(), which the page must define.
			return "javascript:AddFavorite()";
		}
		/// <summary>
		/// 前台动态调用
		/// </summary>
		/// <returns></returns>
		public static string UrlDynamic(string parm){
			// parm is appended after "?" exactly as given.
			return ConfigBase.Domain+"web/dynamic.aspx?"+parm;
		}
		/// <summary>
		/// AJAX统一接口URL
		/// </summary>
		/// <returns></returns>
		public static string UrlAjax(){
			// One fixed endpoint on the desktop domain, whatever the UrlType.
			return ConfigBase.Domain+"ajax.aspx";
		}
		/// <summary>
		/// 前台-登录页
		/// </summary>
		/// <returns></returns>
		public static string UrlLogin(string returnurl){
			// A non-empty returnurl is encoded with UtilsRequest.UrlEncode before being added as a
			// query parameter; an empty one gives the plain login page.
			if(returnurl!=string.Empty)
				return UrlPage("login")+"?returnurl="+UtilsRequest.UrlEncode(returnurl);
			else
				return UrlPage("login");
		}
        /// <summary>
        /// 前台-支付方式
        /// </summary>
        /// <returns></returns>
        public static string UrlPayment(int id)
        {
            // Built on UrlPage, so the page extension follows the mode before "?id=" is added.
            return UrlPage("shoppayment")+"?id="+id;
        }
        /// <summary>
        /// 前台-结算验证链接
        /// </summary>
        /// <returns></returns>
        public static string UrlCheckout(int id)
        {
            // The key is computed from the id alone through UtilsSafe.MD5 with arguments 2 and 18,
            // so the same id always gives the same link; this link always uses .aspx whatever the
            // UrlType.
            return ConfigBase.Domain + "checkout.aspx?id=" + id + "&key=" + UtilsSafe.MD5(id.ToString(),2,18);
        }
		#endregion
	}
}
