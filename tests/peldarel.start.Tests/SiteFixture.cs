/*
 * Starts a private copy of the site for integration tests and gives tests HTTP sessions and direct
 * SQL access to it. The constructor copies site/ into a new temp directory, deletes the copied .db
 * files, picks a free loopback port and runs scripts/start with PORT, SITE_DIR and RUN_DIR set.
 * Dispose runs scripts/stop with the same values and then deletes the temp tree. Helpers such as
 * Admin, Member and Product fill in the site's own forms through a Browser and read results back
 * with Scalar. Browser keeps cookies per session and records the status and Location of the last
 * response instead of following redirects.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace peldarel.start.Tests
{
    /// <summary>
    /// 在空闲的回环端口上启动站点(scripts/start: nginx + fastcgi-mono-server4), 站点与数据库为 site/ 的新副本
    /// </summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// Resolved once per process by walking up from the test assembly directory to the first
        /// ancestor that contains scripts/start.
        /// </summary>
        public static readonly string Root = FindRoot();
        public readonly string SiteDir;
        public readonly string RunDir;
        public readonly int Port;
        public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

        public SiteFixture()
        {
            // A GUID-named parent keeps each fixture's site and run directories apart from other
            // fixtures, and Dispose removes both by deleting this parent.
            string temp = Path.Combine(Path.GetTempPath(), "peldarel-" + Guid.NewGuid().ToString("N"));
            SiteDir = Path.Combine(temp, "site");
            RunDir = Path.Combine(temp, "run");
            CopyDir(Path.Combine(Root, "site"), SiteDir);
            foreach (string db in Directory.GetFiles(Path.Combine(SiteDir, "App_Data"), "*.db")) File.Delete(db);
            // Port must be set before Script runs, because Script passes it to the start script in
            // PORT.
            Port = FreePort();
            string output = Script("start");
            if (!output.Contains(Url)) throw new Exception("site did not start: " + output);
        }

        /// <summary>站点副本中的文件路径</summary>
        public string SitePath(string relative) { return Path.Combine(SiteDir, relative.Replace('/', Path.DirectorySeparatorChar)); }

        /// <summary>站点副本数据库中的单值查询(文本)</summary>
        public string Scalar(string sql)
        {
            // Each call opens and disposes its own connection, so no connection stays open between
            // calls.
            using (DbConnection conn = Open())
            using (DbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;
                // The invariant culture keeps decimals such as 99.9 written with a dot whatever
                // the machine locale is; a null result becomes an empty string.
                return Convert.ToString(cmd.ExecuteScalar(), System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>在站点副本数据库中执行SQL</summary>
        public void Execute(string sql)
        {
            using (DbConnection conn = Open())
            using (DbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>副本的数据库(数据库替身建的 SQLite 文件, Mono.Data.Sqlite 按名称加载: 测试项目里 OleDb 替身与 System.Data 的同名)</summary>
        private DbConnection Open()
        {
            DbConnection conn = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection();
            // FailIfMissing=True makes Open throw rather than create an empty file when
            // App_Data/peldarel.db does not exist in the copy.
            conn.ConnectionString = "Data Source=" + SitePath("App_Data/peldarel.db") + ";Version=3;FailIfMissing=True;Default Timeout=30";
            conn.Open();
            return conn;
        }

        /// <summary>新的浏览器会话(各自的Cookie)</summary>
        public Browser NewBrowser() { return new Browser(Url); }

        /// <summary>登录后的管理员(先访问前台, 取前台语言Cookie)</summary>
        public Browser Admin()
        {
            Browser admin = NewBrowser();
            admin.Get("");
            Assert.Equal("", admin.AdminLogin());
            return admin;
        }

        public static string Mobile()
        {
            // Seeding from a GUID hash gives different numbers to Random instances created in the
            // same instant. The result is "139" plus eight digits, e.g. "13912345678". Next
            // excludes its upper bound, so the largest value is 13999999998.
            return "139" + new Random(Guid.NewGuid().GetHashCode()).Next(10000000, 99999999);
        }

        /// <summary>注册一位会员(注册后即登录), 邮箱为 账户@example.com, 姓名 Ann</summary>
        public Browser Member(string account, string password = "secret123", string mobile = null)
        {
            Browser b = NewBrowser();
            // A mobile number is generated when none is given; registration counts as done only
            // when the reply contains result:'success'.
            Assert.Contains("result:'success'", b.Post("action_register.aspx", "RegUserAccount", account, "RegUserEmail", account + "@example.com",
                "RegUserMobile", mobile ?? Mobile(), "RegUserPwd", password, "RegUserName", "Ann"));
            return b;
        }

        /// <summary>后台添加产品(产品栏目1), 返回编号</summary>
        public int Product(Browser admin, string title, decimal price)
        {
            string item = "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Assert.Contains("success", admin.Post("admins/datasubmit.aspx?type=product", "MenuID", "1", "CategoryID", "1", "Title", title, "Item", item,
                "Price", price.ToString(System.Globalization.CultureInfo.InvariantCulture), "Weight", "0.5", "Size", "S,M,L", "Color", "Red,Blue",
                "Open", "true", "Date", "2026-01-01 10:00:00", "ID", "0"));
            // If no row has this Item, Scalar returns an empty string and int.Parse throws.
            return int.Parse(Scalar("SELECT ID FROM ModuleProduct WHERE Item='" + item + "'"));
        }

        public void Dispose()
        {
            Script("stop");
            // The parent of SiteDir is the per-fixture temp directory, so RunDir is removed too;
            // IO and permission errors are ignored so that Dispose itself does not throw.
            try { Directory.Delete(Path.GetDirectoryName(SiteDir), true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }

        private string Script(string name)
        {
            // The script path is quoted so a Root containing spaces still reaches bash as one
            // argument.
            ProcessStartInfo info = new ProcessStartInfo("bash", "\"" + Path.Combine(Root, "scripts", name) + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.EnvironmentVariables["PORT"] = Port.ToString();
            info.EnvironmentVariables["SITE_DIR"] = SiteDir;
            info.EnvironmentVariables["RUN_DIR"] = RunDir;
            using (Process p = Process.Start(info))
            {
                string err = p.StandardError.ReadToEndAsync().Result;
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // stdout comes first and stderr follows it; the constructor searches this text for
                // Url.
                return text + err;
            }
        }

        internal static int FreePort()
        {
            // Port 0 lets the OS choose a free port. The listener is stopped before the method
            // returns, so the caller can bind the port itself.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static string FindRoot()
        {
            // TrimEnd strips the trailing separator that BaseDirectory carries, so each
            // GetDirectoryName call moves up one level. Above the filesystem root it returns null,
            // which ends the loop and leads to the exception.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "scripts", "start"))) dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            if (dir == null) throw new Exception("repository root not found");
            return dir;
        }

        /// <summary>
        /// Copies recursively and overwrites files that already exist; subdirectories are created
        /// even when they are empty.
        /// </summary>
        public static void CopyDir(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            foreach (string dir in Directory.GetDirectories(from)) CopyDir(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }

    /// <summary>
    /// 一个浏览器会话: Cookie 保持, 不自动跟随跳转
    /// </summary>
    public class Browser
    {
        /// <summary>
        /// Base URL ending in "/"; Send appends relative paths to it.
        /// </summary>
        private readonly string _url;
        public readonly CookieContainer Cookies = new CookieContainer();
        /// <summary>
        /// Status and Location are overwritten by each Send, so they describe only the latest
        /// response.
        /// </summary>
        public HttpStatusCode Status;
        public string Location;
        /// <summary>请求的 User-Agent(为空时不发送)</summary>
        public string UserAgent;

        public Browser(string url) { _url = url; }

        public string Get(string path) { return Send("GET", path, null); }

        public string Post(string path, params string[] pairs)
        {
            StringBuilder body = new StringBuilder();
            // Arguments are read as name, value pairs, and a trailing name without a value is
            // dropped; ("a","1","b","x y") gives "a=1&b=x%20y".
            for (int i = 0; i + 1 < pairs.Length; i += 2)
                body.Append(i == 0 ? "" : "&").Append(Uri.EscapeDataString(pairs[i])).Append('=').Append(Uri.EscapeDataString(pairs[i + 1]));
            return Send("POST", path, body.ToString());
        }

        /// <summary>以种子管理员登录后台(返回空表示成功)</summary>
        public string AdminLogin(string account = "admin", string password = "admin888")
        {
            return Post("admins/login.aspx?type=login", "UserAccount", account, "UserPwd", password);
        }

        private string Send(string method, string path, string body)
        {
            // A path starting with "http" is used as it is; otherwise leading slashes are trimmed,
            // so "/admins/x" and "admins/x" give the same URL.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(path.StartsWith("http") ? path : _url + path.TrimStart('/'));
            request.Method = method;
            request.CookieContainer = Cookies;
            // Redirects are returned rather than followed, so tests can check Status and Location.
            request.AllowAutoRedirect = false;
            request.Timeout = 120000;
            if (UserAgent != null) request.UserAgent = UserAgent;
            if (body != null)
            {
                byte[] data = Encoding.UTF8.GetBytes(body);
                request.ContentType = "application/x-www-form-urlencoded; charset=utf-8";
                using (Stream s = request.GetRequestStream()) s.Write(data, 0, data.Length);
            }
            HttpWebResponse response;
            // GetResponse throws for 4xx and 5xx statuses; when the exception carries a response,
            // it is read like any other so tests see its status and body. Failures without a
            // response, such as timeouts, propagate.
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                Status = response.StatusCode;
                Location = response.Headers["Location"];
                // The body is decoded as UTF-8 whatever charset the response declares.
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>
    /// Test classes marked [Collection("site")] share one SiteFixture instance, which is started
    /// once for the whole collection.
    /// </summary>
    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }
}
