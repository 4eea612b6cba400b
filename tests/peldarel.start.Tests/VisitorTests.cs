/*
 * Runs visitor-side checks against the running site copy held by the shared fixture, with each
 * test following the same path: build content through the admin submit page, request pages as a
 * browser would, then check the HTML, the status, the redirect target or the database row. Content
 * titles get random suffixes from Unique, so rows made by earlier tests or runs never match an
 * assertion. Setting rewrites one App_Data config file and returns an Undo whose Dispose writes
 * the saved text back, so every config change must sit inside a using block. WriteConfig sleeps
 * after each write so the site reloads the file before the next request.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace peldarel.start.Tests
{
    /// <summary>
    /// 前台访客: 通过启动的站点发送浏览器会发的请求。
    /// 内容由后台提交页(admins/datasubmit.aspx)建立; 需要的设置写入站点副本的 App_Data/*.config 并在测试后恢复。
    /// </summary>
    [Collection("site")]
    public class VisitorTests
    {
        /// <summary>
        /// Shared through the "site" collection, so xUnit runs these tests one after another, which
        /// matters because Setting edits config files that every request reads.
        /// </summary>
        private readonly SiteFixture _site;
        public VisitorTests(SiteFixture site) { _site = site; }

        [Fact]
        public void Home_page_renders_the_template_with_every_tag_consumed()
        {
            // 友情链接写成 栏目|栏目ID|类别ID|信息ID 时指向那条信息(信息ID与栏目ID不同)
            int id = News(_site.Admin(), Unique("link"));
            // The link href below reads news|2|2|id, where 2 is the column ID; if the new row
            // happened to get ID 2, a second row is made so the asserted news-id differs from the
            // column ID.
            if (id == 2) id = News(_site.Admin(), Unique("link"));
            // Link type 4 with target _self; the href holds column, column ID, category ID and the
            // news ID, and the assertion below expects it rendered as news-id{id}.aspx.
            _site.Execute("INSERT INTO SysLink (LinkAboutID,LinkLanguage,LinkTopID,LinkText,LinkType,LinkHref,LinkTarget,LinkSort,LinkOpen) VALUES (0,'cn',0,'Link news',4,'news|2|2|" + id + "','_self',9,1)");
            try
            {
                // A fresh browser carries no cookies, so the page is the one an anonymous visitor
                // gets.
                string html = _site.NewBrowser().Get("");
                Assert.Contains("<html", html);
                // Neither an unparsed {cms: tag nor a [field. placeholder may survive rendering.
                Assert.DoesNotContain("{cms:", html);
                Assert.DoesNotContain("[field.", html);
                Assert.Contains("<a href=\"" + _site.Url + "news-id" + id + ".aspx\" target=\"_self\">Link news</a>", html);
            }
            finally
            {
                // Removed by its text in finally so a failed assertion still leaves SysLink as it
                // was.
                _site.Execute("DELETE FROM SysLink WHERE LinkText='Link news'");
            }
        }

        [Fact]
        public void Phone_is_sent_to_the_mobile_home_until_the_m_cookie_is_set()
        {
            // 首页广告图(链接类型3)链到系统页面"在线留言"
            _site.Execute("INSERT INTO SysLink (LinkAboutID,LinkLanguage,LinkTopID,LinkText,LinkType,LinkHref,LinkTarget,LinkImage,LinkSort,LinkOpen) VALUES (0,'cn',0,'Banner',3,'在线留言','_self','b.jpg',1,1)");
            // IsMobile is on only inside this block; the later request to m/ outside it checks the
            // off state.
            using (Setting("ConfigBase", "IsMobile", "true"))
            {
                Browser phone = _site.NewBrowser();
                // An iPhone user agent is what makes the home page redirect; other browsers in
                // this file use the default agent.
                phone.UserAgent = "Mozilla/5.0 (iPhone; CPU iPhone OS 16_0 like Mac OS X) Mobile/15E148";
                phone.Get("");
                // The first home request answers 302 to m/ instead of rendering the page.
                Assert.Equal(HttpStatusCode.Found, phone.Status);
                Assert.Equal(_site.Url + "m/", phone.Location);

                string mobile = phone.Get("m/");
                Assert.Equal(HttpStatusCode.OK, phone.Status);
                Assert.Contains("templates/DefaultM/", mobile);
                // Mobile links carry the m/ prefix, and the banner link to the system page
                // resolves to m/contact.aspx.
                Assert.Contains("<a href=\"" + _site.Url + "m/news-list2.aspx\">新闻中心</a>", mobile);
                Assert.Contains("<a href=\"" + _site.Url + "default.aspx?m=0\">电脑版</a>", mobile);
                Assert.Contains("<a href=\"" + _site.Url + "m/contact.aspx\" target=\"_self\" >", mobile);

                // 电脑版链接: m 存入 cookie 后首页不再跳转
                string pc = phone.Get("default.aspx?m=0");
                Assert.Contains("templates/Default/", pc);
                Assert.Contains("<a href=\"" + _site.Url + "contact.aspx\" target=\"_self\" >", pc);
                // The cookie is read back from the browser's own container for the site URL and
                // must hold "0".
                Assert.Equal("0", phone.Cookies.GetCookies(new Uri(_site.Url))["mobile"].Value);
                phone.Get("");
                // With the cookie present the same phone gets 200 instead of the redirect seen at
                // the start.
                Assert.Equal(HttpStatusCode.OK, phone.Status);
            }
            // 未启用手机版: m/ 回到电脑版首页
            Browser other = _site.NewBrowser();
            // After IsMobile is restored, m/ answers 302 back to the site root.
            other.Get("m/");
            Assert.Equal(HttpStatusCode.Found, other.Status);
            Assert.Equal(_site.Url, other.Location);
            // Removes the Banner row inserted at the start of the test.
            _site.Execute("DELETE FROM SysLink WHERE LinkText='Banner'");
        }

        [Fact]
        public void Home_page_comes_from_the_index_cache_while_IndexCache_is_on()
        {
            Browser admin = _site.Admin();
            string before = Unique("缓存前"), after = Unique("缓存后");
            // Added before the cache is on, so it must show in the first cached page.
            News(admin, before);
            // Pairs are name, value: IndexCache becomes 1 and IsMobile true in the same file.
            using (Setting("ConfigBase", "IndexCache", "1", "IsMobile", "true"))
            {
                // 手机版首页不进入电脑版首页的缓存
                Assert.Contains("templates/DefaultM/", _site.NewBrowser().Get("m/"));
                string home = _site.NewBrowser().Get("");
                Assert.Contains("templates/Default/", home);
                Assert.Contains(before, home);
                News(admin, after);
                // Added after the home page was cached, so the cached copy must not contain it.
                Assert.DoesNotContain(after, _site.NewBrowser().Get(""));
            }
            // With IndexCache restored the home page is built again and now shows the newer title.
            Assert.Contains(after, _site.NewBrowser().Get(""));
        }

        [Fact]
        public void Column_page_shows_the_menu_its_categories_and_its_rows()
        {
            string title = Unique("栏目新闻");
            int id = News(_site.Admin(), title);
            Browser b = _site.NewBrowser();
            string html = b.Get("news-list2.aspx");
            Assert.Equal(HttpStatusCode.OK, b.Status);
            Assert.Contains("<h2>新闻中心</h2>", html);
            // Column 2's category link uses the list2-{category}-{page} form, here category 2,
            // page 1.
            Assert.Contains("<a href=\"" + _site.Url + "news-list2-2-1.aspx\">公司新闻</a>", html);
            Assert.Contains("<a href=\"" + _site.Url + "news-id" + id + ".aspx\">" + title + "</a>", html);
        }

        [Fact]
        public void Category_list_pages_through_its_rows()
        {
            Browser admin = _site.Admin();
            string name = Unique("分页分类");
            // CategoryID 0 asks the submit page to create a new category under menu 2; the new ID
            // is then looked up by its unique name.
            Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=category", "MenuID", "2", "CategoryTopID", "0", "CategoryName", name, "CategoryID", "0"));
            string category = _site.Scalar("SELECT CategoryID FROM ModuleCategory WHERE CategoryName='" + name + "'");
            string[] titles = { Unique("第一条"), Unique("第二条"), Unique("第三条") };
            // Rows are added in array order, so titles[0] is the oldest and titles[2] the newest.
            foreach (string title in titles) News(admin, title, int.Parse(category));
            string list = "news-list2-" + category + "-";
            // With PageSize 2 and three rows there are 2 pages: page 1 shows the two newest
            // (titles[2], titles[1]) and page 2 the oldest (titles[0]).
            using (Setting("ConfigPager", "PageSize", "2"))
            {
                string page1 = _site.NewBrowser().Get(list + "1.aspx");
                Assert.Contains("<h2>" + name + "</h2>", page1);
                Assert.Contains(titles[2], page1);
                Assert.Contains(titles[1], page1);
                Assert.DoesNotContain(titles[0], page1);
                Assert.Contains("共3条 每页2条 第1/2页", page1);
                // Page 1 of 2 offers only a next link to page 2; page 2 offers a previous link to
                // page 1.
                Assert.Contains("<a href=\"" + _site.Url + list + "2.aspx\">下一页</a>", page1);

                string page2 = _site.NewBrowser().Get(list + "2.aspx");
                Assert.Contains(titles[0], page2);
                Assert.DoesNotContain(titles[2], page2);
                Assert.Contains("第2/2页", page2);
                Assert.Contains("<a href=\"" + _site.Url + list + "1.aspx\">上一页</a>", page2);
            }
        }

        [Fact]
        public void Detail_page_shows_the_record_and_counts_every_view()
        {
            Browser admin = _site.Admin();
            string news = Unique("详细新闻"), product = Unique("详细产品");
            int newsId = News(admin, news);
            // Menu 1 is the product column; Price and Content are sent so the detail page has a
            // full record.
            Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=product", "MenuID", "1", "CategoryID", "1", "Title", product,
                "Item", product, "Price", "12.5", "Open", "true", "Content", "<p>产品说明</p>", "ID", "0"));
            string productId = _site.Scalar("SELECT ID FROM ModuleProduct WHERE Title='" + product + "'");

            Browser b = _site.NewBrowser();
            // Each pass views both pages once; the counter shown is the value before this view is
            // added, so pass i shows i.
            for (int i = 0; i < 3; i++)
            {
                string html = b.Get("news-id" + newsId + ".aspx");
                Assert.Contains("<h1>" + news + "</h1>", html);
                Assert.Contains("<div class=\"detail\"><p>正文</p></div>", html);
                // Trace: first view shows 0 and stores 1, second shows 1, third shows 2, leaving
                // Total 3 as checked after the loop.
                Assert.Contains("浏览: " + i + " |", html);
                html = b.Get("product-id" + productId + ".aspx");
                Assert.Contains("<h1>" + product + "</h1>", html);
                Assert.Contains("浏览: " + i + "</p>", html);
            }
            Assert.Equal("3", _site.Scalar("SELECT Total FROM ModuleNews WHERE ID=" + newsId));
            Assert.Equal("3", _site.Scalar("SELECT Total FROM ModuleProduct WHERE ID=" + productId));
        }

        [Fact]
        public void Previous_and_next_link_the_neighbours_in_the_menu()
        {
            Browser admin = _site.Admin();
            string[] titles = { Unique("前一篇"), Unique("中间篇"), Unique("后一篇") };
            int[] ids = new int[3];
            // Three news rows in menu 2 made back to back become neighbours in that order.
            for (int i = 0; i < 3; i++) ids[i] = News(admin, titles[i]);

            string middle = _site.NewBrowser().Get("news-id" + ids[1] + ".aspx");
            // The middle record links back to the first and forward to the last.
            Assert.Contains("上一篇: <a href=\"" + _site.Url + "news-id" + ids[0] + ".aspx\">" + titles[0] + "</a>", middle);
            Assert.Contains("下一篇: <a href=\"" + _site.Url + "news-id" + ids[2] + ".aspx\">" + titles[2] + "</a>", middle);
            // The last record has no next neighbour and prints the "none" text instead of a link.
            Assert.Contains("下一篇: 没有了", _site.NewBrowser().Get("news-id" + ids[2] + ".aspx"));
        }

        [Fact]
        public void Search_redirects_to_the_results_and_the_placeholder_counts_as_empty()
        {
            string key = Unique("find");
            string title = "News " + key;
            int id = News(_site.Admin(), title);
            Browser b = _site.NewBrowser();

            // The search form post answers 302 to a results list for menu 2, category 0, page 1,
            // carrying the key in the query.
            b.Post("action_search.aspx", "MenuID", "2", "SearchKey", key, "SearchCategoryID", "0");
            Assert.Equal(HttpStatusCode.Found, b.Status);
            Assert.Equal(_site.Url + "news-search2-0-1.aspx?key=" + key, b.Location);
            string results = b.Get(b.Location);
            Assert.Contains("<h2>搜索结果: " + key + "</h2>", results);
            Assert.Contains("<a href=\"" + _site.Url + "news-id" + id + ".aspx\">" + title + "</a>", results);
            Assert.Contains("共1条", results);

            // The input box's placeholder text counts as no key: the redirect carries an empty
            // key.
            b.Post("action_search.aspx", "MenuID", "2", "SearchKey", "请输入搜索关键词", "SearchCategoryID", "0");
            Assert.Equal(_site.Url + "news-search2-0-1.aspx?key=", b.Location);
            // An empty key lists the menu without filtering, so the earlier title still appears.
            Assert.Contains(title, b.Get(b.Location));

            // MenuID 0 makes the search post return only the error text as the whole body.
            Assert.Equal("错误的路径,请检查是否指定menuid或模板文件是否存在", b.Post("action_search.aspx", "MenuID", "0", "SearchKey", key));
        }

        [Fact]
        public void System_pages_render_and_the_site_map_lists_the_menus_and_categories()
        {
            Browser b = _site.NewBrowser();
            // Each system page must answer 200 with a full page and no leftover {cms: tags.
            foreach (string page in "contact|onlineorder|sitemap|login|register|backpwd|shopcart|shopaddress|shoppayment|shopsuccess".Split('|'))
            {
                string html = b.Get(page + ".aspx");
                Assert.Equal(HttpStatusCode.OK, b.Status);
                Assert.Contains("<html", html);
                Assert.DoesNotContain("{cms:", html);
            }
            string map = b.Get("sitemap.aspx");
            Assert.Contains("<h1>网站地图</h1>", map);
            // Each array holds path prefix, menu ID, menu name and the name of its first category;
            // the category link repeats the menu ID as category ID, so each of these menus' first
            // category shares the menu's ID.
            foreach (string[] menu in new[] { new[] { "product", "1", "产品展示", "产品分类" }, new[] { "news", "2", "新闻中心", "公司新闻" }, new[] { "hr", "6", "人才招聘", "招聘职位" } })
            {
                Assert.Contains("<a href=\"" + _site.Url + menu[0] + "-list" + menu[1] + ".aspx\"><b>" + menu[2] + "</b></a>", map);
                Assert.Contains("<a href=\"" + _site.Url + menu[0] + "-list" + menu[1] + "-" + menu[1] + "-1.aspx\">" + menu[3] + "</a>", map);
            }
        }

        [Fact]
        public void Dynamic_include_is_loaded_from_web_dynamic_for_the_current_visitor()
        {
            Browser b = _site.NewBrowser();
            string url = _site.Url + "web/dynamic.aspx?url=member.html";
            // The home page holds an empty placeholder div whose attr is the dynamic URL, to be
            // filled per visitor.
            Assert.Contains("<div class=\"DynamicHtml\" attr=\"" + url + "\" ></div>", b.Get(""));
            // Before registering, the member include offers the login link.
            Assert.Contains("<a href=\"" + _site.Url + "login.aspx\">登录</a>", b.Get(url));
            // 没有的模板: 404 提示中的请求地址按文字显示
            Assert.Contains("web/dynamic.aspx?url=none.html&amp;x=1", b.Get("web/dynamic.aspx?url=none.html&x=1"));

            string account = Unique("v");
            // Registering through the same browser b leaves its cookies set, so the next fetch of
            // the include sees a logged-in member.
            Assert.Contains("result:'success'", b.Post("action_register.aspx", "RegUserAccount", account, "RegUserPwd", "secret123", "RegUserEmail", account + "@example.com"));
            string html = b.Get(url);
            // The include returns just the member fragment, starting with its div and greeting the
            // new account.
            Assert.StartsWith("<div class=\"member\">", html);
            Assert.Contains("您好, " + account, html);
        }

        [Fact]
        public void Language_prefix_and_query_show_the_content_of_that_language()
        {
            // Languages holds display names and codes split by |, here Chinese and English with
            // codes cn and en.
            using (Setting("ConfigSetting", "Languages", "中文,English|cn,en"))
            {
                Browser admin = _site.Admin();
                string cn = Unique("中文新闻"), en = Unique("English ");
                News(admin, cn);
                // Switches the admin session's language, so the next news row is saved as en.
                admin.Get("admins/dataajax.aspx?type=languageset&lang=en");
                int id = News(admin, en);

                Browser b = _site.NewBrowser();
                // The en/ prefix serves the English home, whose links also keep the en/ prefix.
                string home = b.Get("en/");
                Assert.Contains("<a href=\"" + _site.Url + "en/news-id" + id + ".aspx\">" + en + "</a>", home);
                Assert.Contains("<a href=\"" + _site.Url + "en/news-list2.aspx\">新闻中心</a>", home);
                Assert.DoesNotContain(cn, home);
                Assert.Contains("<h1>" + en + "</h1>", b.Get("en/news-id" + id + ".aspx"));

                // The language query parameter picks the same content as the prefix does.
                string list = b.Get("news-list2.aspx?language=en");
                Assert.Contains(en, list);
                Assert.DoesNotContain(cn, list);

                // Without prefix or parameter the Chinese content is served and the English title
                // is absent.
                string cnHome = b.Get("");
                Assert.Contains(cn, cnHome);
                Assert.DoesNotContain(en, cnHome);
            }
        }

        [Fact]
        public void Rss_lists_the_news_products_and_files_of_the_rss_menus()
        {
            Browser admin = _site.Admin();
            // The news title contains & and <, which must not break the feed.
            string news = Unique("订阅新闻 R&D <Lab>"), product = Unique("订阅产品"), file = Unique("订阅文件"), article = Unique("订阅文章");
            int newsId = News(admin, news);
            Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=product", "MenuID", "1", "CategoryID", "1", "Title", product, "Item", product, "Open", "true", "ID", "0"));
            Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=file", "MenuID", "4", "CategoryID", "4", "Title", file, "ID", "0"));
            Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=article", "MenuID", "3", "CategoryID", "3", "Title", article, "ID", "0"));

            string rss = _site.NewBrowser().Get("rss/");
            // The feed must begin with this exact XML declaration, a CRLF, and the rss element.
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\r\n<rss version=\"2.0\">", rss);
            Assert.Contains("<title><![CDATA[" + news + "]]></title>", rss);
            // LoadXml throws on malformed XML, so this line is itself the check.
            new System.Xml.XmlDocument().LoadXml(rss); // 标题中的 & 和 < 不破坏 XML
            Assert.Contains("<link>" + _site.Url + "news-id" + newsId + ".aspx</link>", rss);
            Assert.Contains("<link>" + _site.Url + "product-id" + _site.Scalar("SELECT ID FROM ModuleProduct WHERE Title='" + product + "'") + ".aspx</link>", rss);
            Assert.Contains("<link>" + _site.Url + "file-id" + _site.Scalar("SELECT ID FROM ModuleFile WHERE Title='" + file + "'") + ".aspx</link>", rss);
            Assert.Contains("<category>产品展示</category>", rss);
            // Menu 3's article is not part of the feed, unlike the news, product and file rows.
            Assert.DoesNotContain(article, rss);
        }

        [Fact]
        public void File_download_sends_the_upload_or_goes_to_the_link_and_counts_it()
        {
            string name = Unique("f") + ".txt";
            // The uploaded file is placed under the site copy's upfiles/files so a stored relative
            // URL of files/name points at it.
            Directory.CreateDirectory(_site.SitePath("upfiles/files"));
            File.WriteAllText(_site.SitePath("upfiles/files/" + name), "file body");
            Browser admin = _site.Admin();
            // Three rows: a local file, an absolute remote URL and an empty URL.
            string local = FileRow(admin, "files/" + name, name), remote = FileRow(admin, "http://www.example.com/get.zip", "get.zip"), none = FileRow(admin, "", "");

            Browser b = _site.NewBrowser();
            // A local file is sent as the response body.
            Assert.Equal("file body", b.Get("action_file.aspx?id=" + local));
            Assert.Equal(HttpStatusCode.OK, b.Status);
            // An absolute URL answers 302 to that address.
            b.Get("action_file.aspx?id=" + remote);
            Assert.Equal(HttpStatusCode.Found, b.Status);
            Assert.Equal("http://www.example.com/get.zip", b.Location);
            // An empty URL returns only the "download path not found" text.
            Assert.Equal("找不到文件下载路径", b.Get("action_file.aspx?id=" + none));
            // Both served downloads raise TotalDownload from 0 to 1.
            Assert.Equal("1", _site.Scalar("SELECT TotalDownload FROM ModuleFile WHERE ID=" + local));
            Assert.Equal("1", _site.Scalar("SELECT TotalDownload FROM ModuleFile WHERE ID=" + remote));

            Assert.Contains("<a href=\"" + _site.Url + "action_file.aspx?id=" + local + "\">下载文件 " + name + "</a>", b.Get("file-id" + local + ".aspx"));
        }

        [Fact]
        public void Online_message_and_online_order_are_stored_hidden()
        {
            Browser b = _site.NewBrowser();
            string message = Unique("留言"), order = Unique("订单"), product = Unique("产品");
            Assert.Contains("<form id=\"formonlinemsg\" method=\"post\" action=\"" + _site.Url + "action_onlinemsg.aspx\" >", b.Get("contact.aspx"));
            // An empty response body means the message was accepted.
            Assert.Equal("", b.Post("action_onlinemsg.aspx", "MenuID", "5", "MsgTitle", message, "MsgUserName", "张三", "MsgEmail", "z@example.com",
                "MsgTel", "123", "MsgMode", "QQ", "MsgContent", "<b>你好</b>"));

            // 产品页的"在线订购"链接带上产品名称
            Assert.Contains("name=\"MsgProduct\" value=\"" + product + "\"", b.Get("onlineorder.aspx?title=" + product));
            Assert.Equal("", b.Post("action_onlineorder.aspx", "MenuID", "5", "MsgProduct", product, "MsgTitle", order, "MsgCompany", "ACME",
                "MsgUserName", "李四", "MsgEmail", "l@example.com", "MsgTel", "456", "MsgMode", "电话", "MsgContent", "十件"));

            // Columns are joined with '|' so one Scalar call checks several fields; the content is
            // stored HTML-encoded and MsgOpen 0 keeps it hidden.
            Assert.Equal("5|张三|z@example.com|&lt;b&gt;你好&lt;/b&gt;|0", _site.Scalar("SELECT MenuID||'|'||MsgUserName||'|'||MsgEmail||'|'||MsgContent||'|'||MsgOpen FROM ModuleMessage WHERE MsgTitle='" + message + "'"));
            Assert.Equal(product + "|ACME|李四|十件|0", _site.Scalar("SELECT MsgProduct||'|'||MsgCompany||'|'||MsgUserName||'|'||MsgContent||'|'||MsgOpen FROM ModuleMessage WHERE MsgTitle='" + order + "'"));
            // The hidden message does not appear on the public message list of menu 5.
            Assert.DoesNotContain(message, b.Get("message-list5.aspx"));
        }

        [Fact]
        public void Job_application_is_stored_for_the_job()
        {
            string job = Unique("岗位");
            // HrID 0 creates a new job; its ID is then looked up by the unique title.
            Assert.Contains("success", _site.Admin().Post("admins/datasubmit.aspx?type=hr", "MenuID", "6", "HrTitle", job, "HrNumber", "2", "HrOpen", "true", "HrID", "0"));
            string hr = _site.Scalar("SELECT HrID FROM ModuleHr WHERE HrTitle='" + job + "'");

            Browser b = _site.NewBrowser();
            string page = b.Get("hr-id" + hr + ".aspx");
            Assert.Contains("<h1>" + job + "</h1>", page);
            // The job page carries its ID in a hidden input, which the application form posts
            // back.
            Assert.Contains("<input type=\"hidden\" id=\"HrID\" name=\"HrID\" value=\"" + hr + "\" />", page);

            string name = Unique("应聘者");
            Assert.Equal("", b.Post("action_hrbio.aspx", "HrID", hr, "MenuID", "0", "BioName", name, "BioSex", "女", "BioBirthday", "1990-01-01",
                "BioTel", "555", "BioEmail", "a@example.com", "BioEducation", "本科", "BioProfessional", "计算机", "BioWorkYear", "5", "BioWorkRemark", "<i>五年</i>"));
            // The stored row points at the job, and the remark is stored HTML-encoded with BioOpen
            // 0.
            Assert.Equal(hr + "|女|本科|&lt;i&gt;五年&lt;/i&gt;|0", _site.Scalar("SELECT HrID||'|'||BioSex||'|'||BioEducation||'|'||BioWorkRemark||'|'||BioOpen FROM ModuleHrBio WHERE BioName='" + name + "'"));
        }

        [Fact]
        public void Poll_counts_a_vote_and_refuses_a_second_one_from_the_same_browser()
        {
            Browser admin = _site.Admin();
            string topic = Unique("投票"), option = Unique("选项");
            // VoteTopID 0 creates a topic; the option below uses the topic's ID as its VoteTopID.
            Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=sysvote", "VoteTopID", "0", "VoteName", topic, "VoteOpen", "true", "VoteID", "0"));
            string top = _site.Scalar("SELECT VoteID FROM SysVote WHERE VoteName='" + topic + "'");
            Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=sysvote", "VoteTopID", top, "VoteName", option, "VoteOpen", "true", "VoteID", "0"));
            string id = _site.Scalar("SELECT VoteID FROM SysVote WHERE VoteName='" + option + "'");

            Browser b = _site.NewBrowser();
            Assert.Equal("", b.Post("action_vote.aspx", "VoteTopID", top, "VoteID", id));
            // The same browser is refused on its second vote and the total stays 1.
            Assert.Equal("对不起,您已经投过票了,请勿重复投票", b.Post("action_vote.aspx", "VoteTopID", top, "VoteID", id));
            Assert.Equal("1", _site.Scalar("SELECT VoteTotal FROM SysVote WHERE VoteID=" + id));
            // A fresh browser has no record of the first vote, so its vote counts and the total
            // becomes 2.
            Assert.Equal("", _site.NewBrowser().Post("action_vote.aspx", "VoteTopID", top, "VoteID", id));
            Assert.Equal("2", _site.Scalar("SELECT VoteTotal FROM SysVote WHERE VoteID=" + id));
        }

        [Fact]
        public void Listed_ip_gets_only_the_block_text()
        {
            Browser b = _site.NewBrowser();
            using (Setting("ConfigBase", "IPList", "10.0.0.1,127.0.0.1"))
            {
                // Front pages and the admin login alike answer only with the block text.
                foreach (string page in new[] { "", "news-list2.aspx", "admins/login.aspx" })
                    Assert.StartsWith("IP已被屏蔽。", b.Get(page));
            }
            // Once the IPList is restored, the same browser gets the normal page again.
            Assert.Contains("<h2>新闻中心</h2>", b.Get("news-list2.aspx"));
        }

        [Fact]
        public void Other_host_name_is_moved_permanently_to_Host()
        {
            string host = "127.0.0.1:" + _site.Port;
            // Host names the canonical host; requests on the Url301 host are to be moved to it.
            using (Setting("ConfigBase", "Host", host, "Url301", "localhost:" + _site.Port))
            {
                Browser b = _site.NewBrowser();
                // The path is mixed case; the 301 target below is lower case on the canonical
                // host.
                b.Get("http://localhost:" + _site.Port + "/News-List2.aspx");
                Assert.Equal(HttpStatusCode.MovedPermanently, b.Status);
                Assert.Equal("http://" + host + "/news-list2.aspx", b.Location);
                // A relative request goes to the canonical host and answers 200 with no redirect.
                b.Get("news-list2.aspx");
                Assert.Equal(HttpStatusCode.OK, b.Status);
            }
        }

        [Fact]
        public void Unhandled_error_is_written_to_the_error_log_while_LogError_is_on()
        {
            Browser b = _site.NewBrowser();
            string logged = Unique("missing") + ".aspx", unlogged = Unique("missing") + ".aspx";
            // With the shipped setting, an unknown page answers 404 and is logged.
            b.Get(logged);
            Assert.Equal(HttpStatusCode.NotFound, b.Status);
            // The second unknown page is requested while LogError is off, so it must not reach the
            // log.
            using (Setting("ConfigBase", "LogError", "false")) b.Get(unlogged);
            string log = File.ReadAllText(_site.SitePath("log/system_error.txt"));
            // A log entry starts with the failing page's full URL, then a CRLF and the exception
            // line.
            Assert.Contains("发生异常页: " + _site.Url + logged + "\r\n异常信息: ", log);
            Assert.DoesNotContain(unlogged, log);
        }

        #region 辅助
        /// <summary>
        /// Appends the first 8 of the 32 hex digits of a new GUID, e.g. "link" + "3f2a9c1b", so
        /// titles and names stay unique across tests and runs.
        /// </summary>
        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>后台添加新闻(新闻栏目2, 正文"正文"), 返回编号</summary>
        private int News(Browser admin, string title, int categoryId = 2)
        {
            // ID 0 creates a new row; success must appear in the submit page's reply.
            Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=news", "MenuID", "2", "CategoryID", categoryId.ToString(), "Title", title,
                "Content", "<p>正文</p>", "ID", "0"));
            // The title is unique, so the lookup finds only the row just created.
            return int.Parse(_site.Scalar("SELECT ID FROM ModuleNews WHERE Title='" + title + "'"));
        }

        /// <summary>后台添加下载文件(文件栏目4), 返回编号</summary>
        private string FileRow(Browser admin, string url, string name)
        {
            // The title is made unique here because name and URL may repeat or be empty, as in the
            // empty-URL row.
            string title = Unique("文件");
            Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=file", "MenuID", "4", "CategoryID", "4", "Title", title, "Name", name, "Url", url, "ID", "0"));
            return _site.Scalar("SELECT ID FROM ModuleFile WHERE Title='" + title + "'");
        }

        /// <summary>
        /// 改站点副本 App_Data/名称.config 中的设置(名称, 值 成对), Dispose 时恢复原文件;
        /// 站点的配置缓存依赖该文件, 文件改动后重新读取
        /// </summary>
        private IDisposable Setting(string file, params string[] pairs)
        {
            // Works on the site copy's App_Data file, never on the project's own file.
            string path = _site.SitePath("App_Data/" + file + ".config");
            // The original text is kept for the Undo returned below.
            string old = File.ReadAllText(path);
            string xml = old;
            // Pairs are read two at a time; a trailing name without a value is skipped by the i +
            // 1 bound.
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                // Fails the test if the element does not exist, so a misspelt setting name cannot
                // pass unnoticed.
                Assert.Matches("<" + pairs[i] + "[ >]", xml);
                // Matches both a self-closing element and one with text, e.g. <PageSize /> or
                // <PageSize>10</PageSize> both become <PageSize>2</PageSize>.
                xml = Regex.Replace(xml, "<" + pairs[i] + "( />|>[^<]*</" + pairs[i] + ">)", "<" + pairs[i] + ">" + pairs[i + 1] + "</" + pairs[i] + ">");
            }
            // All pairs are written in one go, so only one wait is paid per Setting call.
            WriteConfig(path, xml);
            return new Undo(() => WriteConfig(path, old));
        }

        /// <summary>写入配置文件并等待站点察觉(Mono 的文件监视在 inotify 不可用时每 750ms 轮询一次)</summary>
        private static void WriteConfig(string path, string xml)
        {
            File.WriteAllText(path, xml);
            // The 1600 ms wait is more than two of the polling intervals named above, so the site
            // sees the change before the next request.
            Thread.Sleep(1600);
        }

        /// <summary>
        /// Runs the given action when disposed, letting Setting's restore work inside a using
        /// block.
        /// </summary>
        private sealed class Undo : IDisposable
        {
            private readonly Action _action;
            public Undo(Action action) { _action = action; }
            /// <summary>
            /// Runs the action each time Dispose is called, rewriting the saved text again.
            /// </summary>
            public void Dispose() { _action(); }
        }

        #endregion
    }
}
