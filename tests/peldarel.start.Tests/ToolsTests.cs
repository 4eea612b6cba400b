/*
 * Tests admin tools that fetch pages from other servers or send mail, using local servers that
 * each test starts and stops. The gather and editor-image tests serve files from data/gather
 * through FileServer, which puts its own address in place of {host} in .html files. The email test
 * runs a Python aiosmtpd process whose sink writes the messages it receives as numbered files into
 * a temp directory. The static page test has the site list its pages, writes each one and then
 * deletes them. Results are checked through response bodies, files in the site copy and SQL run
 * through the fixture.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace peldarel.start.Tests
{
    /// <summary>
    /// 连接其他服务器的后台工具: 采集、测试邮件、生成静态页面、编辑器远程图片下载。
    /// 用自己的站点副本(会改 UrlType/Host 并执行"删除静态页面"), 外部服务器在回环端口上由各测试启动和停止。
    /// </summary>
    public class ToolsTests : IClassFixture<SiteFixture>
    {
        /// <summary>
        /// Input files for these tests: pages and images under gather/, and the SMTP sink module
        /// under mail/.
        /// </summary>
        private static readonly string Data = Path.Combine(SiteFixture.Root, "tests", "peldarel.start.Tests", "data");
        private readonly SiteFixture _site;
        public ToolsTests(SiteFixture site) { _site = site; }

        [Fact]
        public void Gather_expands_pages_extracts_links_and_fields_and_saves_news_products_and_files()
        {
            using (FileServer server = new FileServer(Path.Combine(Data, "gather")))
            {
                Browser admin = _site.Admin();
                string web = "http://" + server.Host + "/";
                // 新闻(2)、产品(1)、文件(4)栏目各建一个采集
                foreach (KeyValuePair<int, string> menu in new Dictionary<int, string> { { 2, "ModuleNews" }, { 1, "ModuleProduct" }, { 4, "ModuleFile" } })
                {
                    Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=gather", "MenuID", menu.Key.ToString(), "GatherName", menu.Value,
                        "GatherHost", "", "GatherUrl", web + "list_{页码}.html,1,2", "GatherHtmlStart", "<ul class=\"list\">", "GatherHtmlEnd", "</ul>",
                        "GatherHtmlRegex", "<a href=\"{值}\"", "GatherConfig", "", "GatherID", "0"));
                    // Takes the gather just created as the one with the largest GatherID.
                    string id = _site.Scalar("select max(GatherID) from SysGather");
                    // 同名的英文分类不被中文采集借用
                    _site.Execute("INSERT INTO ModuleCategory (CategoryAboutID,CategoryLanguage,MenuID,CategoryTopID,CategoryName,CategorySort,CategoryOpen) VALUES (0,'en'," + menu.Key + ",0,'技术文章',9,1)");
                    // Field configs used below: "" stores plain text, "editor" downloads remote
                    // images inside the HTML, "downimage" saves the image locally, and "domain"
                    // turns relative links into absolute ones.
                    AddField(admin, id, "Title", "<h1>{值}</h1>", "");
                    AddField(admin, id, "CategoryName", "<span class=\"cat\">{值}</span>", "");
                    AddField(admin, id, "Content", "<div id=\"body\">{值}</div>", "editor");
                    AddField(admin, id, "Image", "<p><img src=\"{值}\"", "downimage");
                    AddField(admin, id, "Remark", "<div class=\"more\">{值}</div>", "domain");
                    // Only the product module has a Price column.
                    if (menu.Key == 1) AddField(admin, id, "Price", "<em>{值}</em>", "");

                    // ctype=0 returns the expanded list page URLs, separated by commas.
                    string lists = admin.Post("admins/dataajax.aspx?type=gather&ctype=0", "id", id);
                    Assert.Equal(web + "list_1.html," + web + "list_2.html", lists);
                    // ctype=1 returns the article links of one list page, each followed by a
                    // comma. list_2 gives a3 and then a1 again, so a1 appears in both lists.
                    Assert.Equal(web + "a1.html," + web + "a2.html,", admin.Post("admins/dataajax.aspx?type=gather&ctype=1", "id", id, "url", web + "list_1.html"));
                    Assert.Equal(web + "a3.html," + web + "a1.html,", admin.Post("admins/dataajax.aspx?type=gather&ctype=1", "id", id, "url", web + "list_2.html"));
                    // ctype=2 is a trial run that returns an HTML preview of each field, labelled
                    // with its name and column.
                    string test = admin.Post("admins/dataajax.aspx?type=gather&ctype=2", "id", id, "url", web + "a1.html");
                    Assert.Contains("<strong>标题&nbsp;&nbsp;Title</strong><br />采集新闻一<br />", test);
                    Assert.Contains("行业动态<br />", test);
                    // 测试采集不下载图片: 只显示将保存的本地地址
                    string planned = Regex.Match(test, "<strong>Image&nbsp;&nbsp;Image</strong><br />(/[^<]+\\.png)<br />").Groups[1].Value;
                    // An empty match also fails here, so the preview must show a .png path that
                    // does not exist yet.
                    Assert.False(planned == "" || File.Exists(_site.SitePath("upfiles" + planned)), test);

                    // ctype=3 saves one article; each of the three pages is posted exactly once.
                    foreach (string page in new[] { "a1", "a2", "a3" })
                        admin.Post("admins/dataajax.aspx?type=gather&ctype=3", "id", id, "url", web + page + ".html");

                    // The Gather column holds the source page URL, so this picks the row saved
                    // from a3.html.
                    string where = " from " + menu.Value + " where Gather='" + web + "a3.html'";
                    // Exactly three rows from this server must exist for this menu, one per posted
                    // page.
                    Assert.Equal("3", _site.Scalar("select count(*) from " + menu.Value + " where MenuID=" + menu.Key + " and Gather like '" + web + "%'"));
                    Assert.Equal("采集新闻三", _site.Scalar("select Title" + where));
                    // 数字列(产品价格)按列的类型保存
                    if (menu.Key == 1) Assert.Equal("99.9", _site.Scalar("select Price" + where));
                    // 分类按名称在该栏目下按后台语言新建
                    Assert.Equal("技术文章|" + menu.Key + "|cn", _site.Scalar("select CategoryName||'|'||MenuID||'|'||CategoryLanguage from ModuleCategory where CategoryID=(select CategoryID" + where + ")"));
                    // 编辑器字段的远程图片下载到 upfiles/ 并改为本地地址
                    string content = _site.Scalar("select Content" + where);
                    Assert.DoesNotContain(server.Host, content);
                    // If the regex does not match, the group is empty and SitePath("") is the site
                    // directory itself, for which File.Exists returns false, so the assertion
                    // fails and shows the content.
                    Assert.True(File.Exists(_site.SitePath(Regex.Match(content, "src=\"/([^\"]+/pic3\\.png)\"").Groups[1].Value)), content);
                    // 下载图片: 图片字段存为 upfiles/ 下的本地图片; 补全域名: 相对链接改为采集页所在网址
                    string image = _site.Scalar("select Image" + where);
                    // The stored Image value starts with "/", so it is appended directly to
                    // "upfiles".
                    Assert.True(File.Exists(_site.SitePath("upfiles" + image)) && !image.Contains(server.Host), image);
                    // 同一链接出现两次各补全一次, https 链接不变
                    Assert.Equal("<a href=\"" + web + "rel/more3.html\">更多</a> <a href=\"" + web + "rel/more3.html\">再看</a> <a href=\"https://example.com/x.html\">外站</a>", _site.Scalar("select Remark" + where));
                }
            }
        }

        [Fact]
        public void Test_email_arrives_at_the_smtp_server_by_both_send_modes()
        {
            // A per-test mailbox directory, deleted in the finally block.
            string box = Path.Combine(Path.GetTempPath(), "peldarel-mail-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(box);
            int port = SiteFixture.FreePort();
            ProcessStartInfo info = new ProcessStartInfo("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:" + port + " -c smtp_sink.Sink \"" + box + "\"");
            info.WorkingDirectory = Path.Combine(Data, "mail");
            info.UseShellExecute = false;
            using (Process smtp = Process.Start(info))
            {
                try
                {
                    // The site must not send before the SMTP server accepts connections.
                    WaitForPort(port);
                    Browser admin = _site.Admin();
                    // The expected subject line carries the site's own port.
                    string subject = "Subject: 这是来自 127.0.0.1:" + _site.Port + " 的测试邮件";
                    // SendMode true: System.Net.Mail; false: JMail(服务器写成 host:port)
                    string[][] modes = { new[] { "true", "127.0.0.1", port.ToString() }, new[] { "false", "127.0.0.1:" + port, "25" } };
                    for (int i = 0; i < modes.Length; i++)
                    {
                        Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=configemailsmtp", "SendMode", modes[i][0], "SmtpSSL", "false",
                            "SmtpService", modes[i][1], "SmtpPort", modes[i][2], "SmtpEmail", "site@example.com", "SmtpAccount", "", "SmtpPwd", "",
                            "ToEmail", "boss@example.com", "ToTitle", "", "ToContent", "", "EmailAdmin", "", "SendConfig", ""));
                        string to = "mode" + i + "@example.com";
                        // The GET only triggers the send; the result is awaited as a file, so mode
                        // 0 produces 1.txt and mode 1 produces 2.txt.
                        admin.Get("admins/dataajax.aspx?type=emailsmtp&address=" + to);
                        string mail = WaitForFile(Path.Combine(box, (i + 1) + ".txt"));
                        // The sink writes a To line, the Subject line, a blank line and then the
                        // body.
                        Assert.StartsWith("To: " + to + "\n" + subject + "\n\n", mail);
                        Assert.EndsWith("这是测试邮件内容", mail);
                    }
                    // 测试邮件的收件人不改动保存的设置
                    Assert.Contains("boss@example.com", AdminTests.Info(admin, "configemailsmtp", "0", 0));
                    // 发送失败(端口上没有服务)只在发送线程里结束, 站点照常回答
                    Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=configemailsmtp", "SendMode", "true", "SmtpSSL", "false",
                        "SmtpService", "127.0.0.1", "SmtpPort", SiteFixture.FreePort().ToString(), "SmtpEmail", "site@example.com", "SmtpAccount", "", "SmtpPwd", "",
                        "ToEmail", "boss@example.com", "ToTitle", "", "ToContent", "", "EmailAdmin", "", "SendConfig", ""));
                    // The port from FreePort has no listener, so this send fails; the two-second
                    // pause lets it fail before the front page is requested.
                    admin.Get("admins/dataajax.aspx?type=emailsmtp&address=lost@example.com");
                    Thread.Sleep(2000);
                    Assert.Contains("templates/Default/", _site.NewBrowser().Get(""));
                }
                finally
                {
                    // Runs even when an assertion fails, so the SMTP process and the mailbox never
                    // outlive the test.
                    smtp.Kill();
                    smtp.WaitForExit();
                    Directory.Delete(box, true);
                }
            }
        }

        [Fact]
        public void Static_html_is_listed_written_from_the_own_site_for_pc_and_mobile_and_deleted()
        {
            Browser admin = _site.NewBrowser(); // 未访问前台(无前台语言Cookie)的管理员
            Assert.Equal("", admin.AdminLogin());
            // 静态页面从 ConfigBase.Domain(即 Host) 取本站页面
            Assert.Contains("success", admin.Post("admins/install.aspx?type=sys", "Host", "127.0.0.1:" + _site.Port, "UrlType", "html", "IsMobile", "true"));
            // Two news items are created, so that limit=1 below has more than one detail page to
            // leave out.
            for (int i = 0; i < 2; i++)
                Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=news", "MenuID", "2", "CategoryID", "2", "Title", "静态新闻", "Content", "<p>静态正文</p>", "ID", "0"));
            // The newer of the two items, whose detail pages are checked below.
            string id = _site.Scalar("select max(ID) from ModuleNews where Title='静态新闻'");
            // 生成地址不对时, 回显的页面地址按文字显示; 读不到的页面报错
            Assert.Contains("news/list.aspx?a=1&amp;b=2", admin.Post("admins/dataajax.aspx?type=htmlcreate&datatype=create", "url", "news/list.aspx?a=1&b=2"));
            // For "source,target" pairs whose source page cannot be read, the reply names the
            // source followed by 生成出错.
            Assert.Contains("nosuch.aspx 生成出错", admin.Post("admins/dataajax.aspx?type=htmlcreate&datatype=create", "url", "nosuch.aspx,nosuch.html"));
            // 另一种语言的首页写在它的语言目录下
            Assert.Contains("|default.aspx?language=en&,en/index.html|", admin.Get("admins/dataajax.aspx?type=htmlcreate&datatype=page&languages=cn,en,&menuid=0&limit=0"));
            // 详细页数量 limit=1: 只列出一个详细页(PC 与手机各一)
            Assert.Equal(2, Regex.Matches(admin.Get("admins/dataajax.aspx?type=htmlcreate&datatype=page&languages=cn,&menuid=2&limit=1"), @"/id\d+\.html").Count);

            // Each listing is a series of "source,target" pairs between '|' separators; menu 0
            // covers home pages and menu 2 covers the news pages.
            string pages = admin.Get("admins/dataajax.aspx?type=htmlcreate&datatype=page&languages=cn,&menuid=0&limit=0")
                + admin.Get("admins/dataajax.aspx?type=htmlcreate&datatype=page&languages=cn,&menuid=2&limit=0");
            List<string> files = new List<string>();
            foreach (string pair in pages.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // An empty reply means the page was written; the part after the comma is the
                // target file relative to the site directory.
                Assert.Equal("", admin.Post("admins/dataajax.aspx?type=htmlcreate&datatype=create", "url", pair));
                string file = pair.Split(',')[1];
                Assert.True(File.Exists(_site.SitePath(file)), pair);
                files.Add(file);
            }
            // Expected targets include PC pages and their m/ mobile copies.
            foreach (string file in new[] { "index.html", "news/index.html", "news/list0-1.html", "news/list2-1.html", "news/id" + id + ".html",
                "m/index.html", "m/news/index.html", "m/news/list2-1.html", "m/news/id" + id + ".html", "product/index.html", "m/product/index.html" })
                Assert.Contains(file, files);
            Assert.Contains("静态新闻", File.ReadAllText(_site.SitePath("news/id" + id + ".html")));
            Assert.Contains("静态新闻", File.ReadAllText(_site.SitePath("m/news/id" + id + ".html")));

            // Delete must remove every generated file while keeping the site's own files such as
            // default.aspx and the admins directory.
            Assert.Equal("", admin.Get("admins/dataajax.aspx?type=htmlcreate&datatype=delete"));
            foreach (string file in files) Assert.False(File.Exists(_site.SitePath(file)), file);
            Assert.True(File.Exists(_site.SitePath("default.aspx")) && Directory.Exists(_site.SitePath("admins")));
        }

        [Fact]
        public void Editor_image_download_saves_remote_images_of_products_and_news_into_upfiles()
        {
            using (FileServer server = new FileServer(Path.Combine(Data, "gather")))
            {
                Browser admin = _site.Admin();
                // Images are served by FileServer from data/gather/img.
                string img = "http://" + server.Host + "/img/";
                // ContentEditorImageDown=true asks the site to download the remote images in
                // Content when the item is saved.
                Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=product", "MenuID", "1", "CategoryID", "1", "Title", "下载图片产品", "Item", "EDITOR-1",
                    "Content", "<p><img src=\"" + img + "editor1.png\" /></p>", "ContentEditorImageDown", "true", "ID", "0"));
                Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=news", "MenuID", "2", "CategoryID", "2", "Title", "下载图片新闻",
                    "Content", "<p><img src=\"" + img + "editor2.png\" /></p>", "ContentEditorImageDown", "true", "ID", "0"));
                foreach (string[] row in new[] { new[] { "ModuleProduct", "下载图片产品", "editor1.png" }, new[] { "ModuleNews", "下载图片新闻", "editor2.png" } })
                {
                    string content = _site.Scalar("select Content from " + row[0] + " where Title='" + row[1] + "'");
                    // The expected local path is upfiles/, six digits, then the original file
                    // name; the byte comparison below checks that the download is identical to the
                    // source file.
                    Match local = Regex.Match(content, "src=\"/(upfiles/\\d{6}/" + row[2] + ")\"");
                    Assert.True(local.Success, content);
                    Assert.Equal(File.ReadAllBytes(Path.Combine(Data, "gather", "img", row[2])), File.ReadAllBytes(_site.SitePath(local.Groups[1].Value)));
                }
            }
        }

        /// <summary>
        /// Posts one field rule for a gather. ID 0 creates a new rule, and the Title column gets
        /// the display name 标题 while other columns use their own name.
        /// </summary>
        private static void AddField(Browser admin, string gatherId, string column, string regex, string config)
        {
            Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=gatherinfo", "GatherID", gatherId, "GatherInfoColumn", column,
                "GatherInfoName", column == "Title" ? "标题" : column, "GatherInfoHtmlRegex", regex, "GatherInfoValue", "", "GatherInfoConfig", config, "GatherInfoID", "0"));
        }



        /// <summary>
        /// Tries to connect every 100 ms, up to 100 times (at least 10 seconds), then throws.
        /// </summary>
        private static void WaitForPort(int port)
        {
            for (int i = 0; i < 100; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new Exception("nothing listens on port " + port);
        }

        private static string WaitForFile(string path)
        {
            // Polls every 100 ms for up to 300 tries (about 30 seconds); if the file is still
            // missing, ReadAllText throws FileNotFoundException.
            for (int i = 0; i < 300 && !File.Exists(path); i++) Thread.Sleep(100);
            return File.ReadAllText(path);
        }

        /// <summary>
        /// 回环端口上的静态文件服务器, .html 文件中的 {host} 换成它自己的 "127.0.0.1:端口"
        /// </summary>
        private sealed class FileServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            private readonly string _dir;
            public readonly string Host;

            public FileServer(string dir)
            {
                _dir = dir;
                Host = "127.0.0.1:" + SiteFixture.FreePort();
                _listener.Prefixes.Add("http://" + Host + "/");
                _listener.Start();
                // A background thread does not keep the test process alive after the tests end.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            private void Serve()
            {
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    // Once Dispose closes the listener, GetContext throws, and the return ends the
                    // serving thread.
                    try { context = _listener.GetContext(); }
                    catch (Exception) { return; }
                    using (HttpListenerResponse response = context.Response)
                    {
                        // 不保持连接: Mono 的客户端会重用本服务器已关闭的连接(ReceiveFailure)
                        response.KeepAlive = false;
                        // The URL path maps to a file under _dir, so "/img/editor1.png" reads
                        // _dir/img/editor1.png.
                        string file = Path.Combine(_dir, context.Request.Url.AbsolutePath.TrimStart('/'));
                        // continue still leaves the using block, so the response is disposed and
                        // the 404 is sent.
                        if (!File.Exists(file)) { response.StatusCode = 404; continue; }
                        byte[] data = File.ReadAllBytes(file);
                        if (file.EndsWith(".html"))
                        {
                            // Writing the actual port into the page makes its absolute links point
                            // back to this server.
                            data = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(data).Replace("{host}", Host));
                            response.ContentType = "text/html; charset=utf-8";
                        }
                        response.OutputStream.Write(data, 0, data.Length);
                    }
                }
            }

            /// <summary>
            /// Closing the listener also stops the serving thread.
            /// </summary>
            public void Dispose() { _listener.Close(); }
        }
    }
}
