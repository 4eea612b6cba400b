/*
 * Drives the install wizard page of a site copy shared through SiteFixture, one request per step,
 * as a browser would. The constructor reopens the wizard by writing IsInstall=false and waiting
 * until the page answers accordingly. Each test then requests a step with ?type= or posts a form,
 * and checks the reply together with the App_Data config files and the database, through the
 * fixture's Execute and Scalar. Tests that change shared settings, accounts or files restore them
 * in finally blocks, because later tests in the class reuse the same site.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace peldarel.start.Tests
{
    /// <summary>
    /// 安装向导(admins/install.aspx)的每一步与授权控制台(admins/cdkey.aspx)。
    /// 独立的站点副本: 向导会清空数据与上传文件。每个测试先把副本的 ConfigSetting.config 的 IsInstall 设为 false
    /// (向导自己的开放状态), 再像浏览器一样发请求; 页面先执行授权检查(CDKeyInstall, 这里总是拒绝), 再执行各步骤。
    /// </summary>
    public class InstallTests : IClassFixture<SiteFixture>
    {
        private const string Page = "admins/install.aspx";
        private readonly SiteFixture _site;
        private readonly Browser _browser;

        public InstallTests(SiteFixture site)
        {
            _site = site;
            // Each test instance gets its own Browser, so cookies from one test stay with that
            // test.
            _browser = site.NewBrowser();
            // This is needed on every construction because the locking and cdkey tests leave
            // IsInstall true, and the steps then answer only with the installed notice.
            SetInstalled(false);
            //数据库由站点在第一次访问时建立
            if (!File.Exists(_site.SitePath("App_Data/peldarel.db"))) Step("install");
        }

        [Fact]
        public void Page_without_type_is_the_shell_that_runs_Permit()
        {
            // With no type the page returns only the shell; Permit() and install.js fill the empty
            // #install div on the client.
            string html = _browser.Get(Page);
            Assert.Contains("<form id=\"myformadu\"><div id=\"install\"></div></form>", html);
            Assert.Contains("Permit();", html);
            Assert.Contains("style/js/install.js", html);
            Assert.Contains("function SubmitConfirm", _browser.Get("admins/style/js/install.js"));
        }

        [Fact]
        public void Permit_is_empty_when_writable_and_lists_a_folder_that_cannot_be_written()
        {
            // An empty reply means every folder the step checks is writable.
            Assert.Equal(string.Empty, Step("permit"));

            string upfiles = _site.SitePath("upfiles");
            // Replacing upfiles with a plain file of the same name makes it unusable as a folder.
            // The finally block puts the real folder back so later tests still find it.
            Directory.Move(upfiles, upfiles + ".moved");
            File.WriteAllText(upfiles, "not a folder");
            try
            {
                string html = Step("permit");
                Assert.Contains("<label>/upfiles/</label>", html);
                // Only the broken folder is listed; App_Data stays writable and must not appear.
                Assert.DoesNotContain("/App_Data/", html);
                Assert.Contains("onclick=\"Check()\"", html);
            }
            finally
            {
                File.Delete(upfiles);
                Directory.Move(upfiles + ".moved", upfiles);
            }
        }

        [Fact]
        public void Agreement_shows_the_licence_terms_and_the_Install_button()
        {
            string html = Step("agreement");
            Assert.Contains("代码使用协议", html);
            Assert.Contains("onclick=\"Install()\"", html);
        }

        [Fact]
        public void Install_shows_the_settings_form()
        {
            string html = Step("install");
            Assert.Contains("name=\"Host\"", html);
            Assert.Contains("<option value=\"Default\" selected", html);
            Assert.Contains("name=\"UrlType\"", html);
            Assert.Contains("name=\"UserAccount\" value=\"admin\"", html);
            Assert.Contains("name='inputsyslink'", html);
            foreach (string call in new[] { "Submit('sys')", "Submit('adminuser')", "Submit('xml')", "Submit('locking')", "SubmitConfirm('initdata'", "SubmitConfirm('init'" })
                Assert.Contains(call, html);
        }

        [Fact]
        public void Sys_saves_host_template_and_url_type_into_ConfigBase()
        {
            // A bare GET without form fields gets the refusal text instead of a save.
            Assert.Contains("非法提交", Step("sys"));
            try
            {
                // The posted value has a scheme and a trailing slash, but the saved Host is the
                // bare host name.
                Assert.Contains("result:'success'", _browser.Post(Page + "?type=sys", "Host", "http://www.example.test/", "TemplatesItem", "Default", "UrlType", "html_aspx"));
                string config = File.ReadAllText(_site.SitePath("App_Data/ConfigBase.config"));
                Assert.Contains("<Host>www.example.test</Host>", config);
                Assert.Contains("<UrlType>html_aspx</UrlType>", config);
                // DataBaseName is not posted and must survive the rewrite of the file.
                Assert.Contains("<DataBaseName>peldarel.db</DataBaseName>", config);
            }
            finally
            {
                // Puts back this site's own host and port and the aspx UrlType for the tests that
                // follow.
                _browser.Post(Page + "?type=sys", "Host", "127.0.0.1:" + _site.Port, "UrlType", "aspx");
            }
        }

        [Fact]
        public void Adminuser_changes_the_vip_account_which_can_then_log_in()
        {
            try
            {
                Assert.Contains("result:'success'", _browser.Post(Page + "?type=adminuser", "UserAccount", "owner", "UserPwd", "n3w-Pass"));
                // The assertions read AdminLogin as returning an empty reply on success and a
                // non-empty one on refusal, so the old credentials are now refused.
                Assert.NotEqual(string.Empty, _site.NewBrowser().AdminLogin("admin", "admin888").Trim());
                Assert.Equal(string.Empty, _site.NewBrowser().AdminLogin("owner", "n3w-Pass").Trim());
                // 密码放空则只改账户
                Assert.Contains("result:'success'", _browser.Post(Page + "?type=adminuser", "UserAccount", "owner2", "UserPwd", ""));
                // The account is renamed while the password set by the first post still works.
                Assert.Equal(string.Empty, _site.NewBrowser().AdminLogin("owner2", "n3w-Pass").Trim());
            }
            finally
            {
                // Restores the starting account and password for the tests that follow.
                _browser.Post(Page + "?type=adminuser", "UserAccount", "admin", "UserPwd", "admin888");
            }
        }

        [Fact]
        public void Initdata_deletes_content_resets_its_numbering_and_clears_upfiles_and_generated_files()
        {
            Step("install");
            _site.Execute("INSERT INTO [ModuleNews] ([Title],[Language]) VALUES ('x','cn')");
            _site.Execute("INSERT INTO [Member] ([UserAccount]) VALUES ('m1')");
            _site.Execute("INSERT INTO [ModuleMenu] ([MenuName]) VALUES ('kept')");
            _site.Execute("INSERT INTO [SysLink] ([LinkText]) VALUES ('kept')");
            // The counts are taken after the inserts, so equal counts afterwards show that
            // initdata leaves menus and links alone while it empties news and members.
            long menus = Count("ModuleMenu");
            long links = Count("SysLink");
            string upload = SeedFiles();

            Assert.Contains("result:'success'", _browser.Post(Page + "?type=initdata"));

            Assert.Equal(0, Count("ModuleNews"));
            Assert.Equal(0, Count("Member"));
            // No sqlite_sequence row for ModuleNews means the AUTOINCREMENT numbering restarts at
            // 1 for the next news row.
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM sqlite_sequence WHERE name='ModuleNews'"));
            Assert.Equal(menus, Count("ModuleMenu"));
            Assert.Equal(links, Count("SysLink"));
            AssertFilesCleared(upload);
            // Admin login still succeeds, so initdata keeps the admin accounts.
            Assert.Equal(string.Empty, _site.NewBrowser().AdminLogin().Trim());
        }

        [Fact]
        public void Init_resets_the_whole_system_but_keeps_the_open_admin()
        {
            Step("install");
            // A closed, non-vip admin is added so the checks below can show that init removes it
            // while exactly one vip admin remains.
            _site.Execute("INSERT INTO [AdminUser] ([UserAccount],[UserVip],[UserOpen]) VALUES ('closed',0,0)");
            _site.Execute("INSERT INTO [SysVote] ([VoteName]) VALUES ('v')");
            _site.Execute("INSERT INTO [ModuleMenu] ([MenuName]) VALUES ('m')");
            string upload = SeedFiles();

            Assert.Contains("result:'success'", _browser.Post(Page + "?type=init"));

            // Unlike initdata, init also empties menus, categories, links, votes and payment
            // methods.
            foreach (string table in new[] { "ModuleMenu", "ModuleCategory", "SysLink", "SysVote", "Member", "ShopPayment" })
                Assert.Equal(0, Count(table));
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM sqlite_sequence WHERE name IN ('ModuleMenu','SysLink','SysVote')"));
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM [AdminUser] WHERE [UserAccount]='closed'"));
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM [AdminUser] WHERE [UserVip]=1"));
            AssertFilesCleared(upload);
            Assert.Equal(string.Empty, _site.NewBrowser().AdminLogin().Trim());
        }

        [Fact]
        public void Xml_saves_which_admin_screens_are_open()
        {
            string file = _site.SitePath("App_Data/ConfigSiteMap.config");
            string original = File.ReadAllText(file);
            try
            {
                // Only g1 and menu are posted; screens left out of the post are saved as closed,
                // as the syslink and g2 checks show.
                Assert.Contains("result:'success'", _browser.Post(Page + "?type=xml", "inputg1", "true", "inputmenu", "true"));
                string saved = File.ReadAllText(file);
                Assert.Matches("parm=\"menu\"[^>]*open=\"true\"", saved);
                Assert.Matches("parm=\"syslink\"[^>]*open=\"false\"", saved);
                Assert.Matches("parm=\"g2\"[^>]*open=\"false\"", saved);
                // The install form reads the saved file back and renders the menu box checked.
                Assert.Contains("id='inputmenu' name='inputmenu' value='true' checked", Step("install"));
            }
            finally
            {
                // The original file is written back so other tests see the starting set of open
                // screens.
                File.WriteAllText(file, original);
            }
        }

        [Fact]
        public void Locking_sets_IsInstall_and_then_only_a_logged_in_vip_admin_gets_the_wizard()
        {
            Assert.Contains("非法提交", Step("locking"));
            Assert.Equal("{result:'success',href:'default.aspx',msg:'页面锁定成功!'}", _browser.Post(Page + "?type=locking"));
            Assert.Contains("<IsInstall>true</IsInstall>", File.ReadAllText(_site.SitePath("App_Data/ConfigSetting.config")));

            // Once locked, a visitor gets the installed notice for every step. A posted init does
            // nothing, so the Member row inserted next survives.
            string info = Step("install");
            Assert.Contains("系统已安装使用中", info);
            Assert.Contains("App_Data/ConfigSetting.config 文件的节点 IsInstall", info);
            _site.Execute("INSERT INTO [Member] ([UserAccount]) VALUES ('kept')");
            Assert.Contains("系统已安装使用中", _browser.Post(Page + "?type=init"));
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM [Member] WHERE [UserAccount]='kept'"));

            // A fresh browser logged in as the admin gets the wizard again: permit replies empty
            // and install shows the settings form.
            Browser admin = _site.NewBrowser();
            Assert.Equal(string.Empty, admin.AdminLogin().Trim());
            Assert.Equal(string.Empty, admin.Get(Page + "?type=permit"));
            Assert.Contains("name=\"Host\"", admin.Get(Page + "?type=install"));
        }

        [Fact]
        public void Cdkey_step_and_licence_console_refuse_without_a_valid_key()
        {
            // The step answers with two different failure messages: one with no CDKey field, and
            // one for a key that fails the check.
            Assert.Contains("保存授权密匙失败!!", _browser.Post(Page + "?type=cdkey"));
            Assert.Contains("保存授权密匙失败，非法密匙!!", _browser.Post(Page + "?type=cdkey", "CDKey", "0123456789abcdef"));

            Browser visitor = _site.NewBrowser();
            // The licence console replies with an empty body and status 200, both without a query
            // and with a cdkey/type query.
            foreach (string query in new[] { "", "?cdkey=test&type=install" })
            {
                Assert.Equal(string.Empty, visitor.Get("admins/cdkey.aspx" + query));
                Assert.Equal(System.Net.HttpStatusCode.OK, visitor.Status);
            }

            // 授权检查不通过时安装页面不会被重新开放(CDKeyInstall)
            SetInstalled(true);
            // IsInstall stays true here; the next test's constructor writes it back to false.
            Assert.Contains("系统已安装使用中", Step("permit&cdkey=test"));
            Assert.Contains("<IsInstall>true</IsInstall>", File.ReadAllText(_site.SitePath("App_Data/ConfigSetting.config")));
        }

        #region 辅助
        private string Step(string type)
        {
            // type is appended unescaped, so a caller can add more query parameters after it, as
            // "permit&cdkey=test" does.
            return _browser.Get(Page + "?type=" + type);
        }

        /// <summary>
        /// 设置副本的 IsInstall, 等到页面按新值回答(配置缓存依赖该文件)
        /// </summary>
        private void SetInstalled(bool installed)
        {
            string file = _site.SitePath("App_Data/ConfigSetting.config");
            string text = File.ReadAllText(file);
            string value = installed ? "true" : "false";
            // The regex replaces whatever word the node holds, so the call works from either
            // starting value.
            File.WriteAllText(file, Regex.Replace(text, "<IsInstall>\\w+</IsInstall>", "<IsInstall>" + value + "</IsInstall>"));
            DateTime deadline = DateTime.Now.AddSeconds(30);
            // The agreement text appears only while the wizard is open. The loop polls every 200
            // ms until the page's answer matches the new value, and fails after 30 seconds.
            while (Step("agreement").Contains("代码使用协议") == installed)
            {
                Assert.True(DateTime.Now < deadline, "the page did not pick up IsInstall=" + value);
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// 上传文件与生成的静态文件
        /// </summary>
        private string SeedFiles()
        {
            // Seeds one upload under upfiles/image, plus a generated index.html and a news folder
            // at the site root, for the reset steps to remove.
            string upload = _site.SitePath("upfiles/image/a.jpg");
            Directory.CreateDirectory(Path.GetDirectoryName(upload));
            File.WriteAllText(upload, "jpg");
            File.WriteAllText(_site.SitePath("index.html"), "<html></html>");
            Directory.CreateDirectory(_site.SitePath("news"));
            File.WriteAllText(_site.SitePath("news/id1.html"), "<html></html>");
            return upload;
        }

        private void AssertFilesCleared(string upload)
        {
            Assert.False(File.Exists(upload));
            // upfiles itself must remain but be empty, while the generated file and folder at the
            // root must be gone.
            Assert.True(Directory.Exists(_site.SitePath("upfiles")));
            Assert.Empty(Directory.GetFileSystemEntries(_site.SitePath("upfiles")));
            Assert.False(File.Exists(_site.SitePath("index.html")));
            Assert.False(Directory.Exists(_site.SitePath("news")));
            // These page, config and template paths must still exist after the reset.
            foreach (string kept in new[] { "default.aspx", "web.config", "admins/install.aspx", "web/web_list.aspx", "templates/Default" })
                Assert.True(File.Exists(_site.SitePath(kept)) || Directory.Exists(_site.SitePath(kept)), kept);
        }

        private long Count(string table)
        {
            return Scalar("SELECT COUNT(*) FROM [" + table + "]");
        }

        private long Scalar(string sql)
        {
            // The fixture returns the scalar as text, so COUNT(*) results are parsed to long.
            return long.Parse(_site.Scalar(sql));
        }
        #endregion
    }
}
