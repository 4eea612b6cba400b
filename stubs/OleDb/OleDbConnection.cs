// Stand-in for System.Data.OleDb over SQLite (Mono has no OleDb and there is no Jet engine).
// OleDbConnection takes the Jet connection string as written ("Provider=...;Data Source=|DataDirectory|<file>"),
// resolves |DataDirectory| to the site's App_Data and opens that file with SQLite through Mono.Data.Sqlite.
// A database file that does not exist yet is built from the schema script "schema.sql" next to it.
using System.IO;
using System.Text;
using System.Web;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// 数据库连接(Jet连接字符串, SQLite数据文件)
    /// </summary>
    public sealed class OleDbConnection : IDisposable
    {
        private static readonly object _buildLock = new object();
        private readonly string _connectionString;
        private SqliteConnection _sqlite;

        public OleDbConnection(string connectionString)
        {
            _connectionString = connectionString ?? string.Empty;
        }

        /// <summary>
        /// 连接状态
        /// </summary>
        public ConnectionState State
        {
            get { return _sqlite != null && _sqlite.State == ConnectionState.Open ? ConnectionState.Open : ConnectionState.Closed; }
        }

        /// <summary>
        /// 打开连接, 数据文件不存在时按 schema.sql 建库
        /// </summary>
        public void Open()
        {
            // An open connection makes Open return at once, whereas the real System.Data.OleDb
            // OleDbConnection throws InvalidOperationException when Open is called on an open
            // connection.
            if (State == ConnectionState.Open) return;
            string dataSource = null;
            foreach (string part in _connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0) continue;
                string key = part.Substring(0, eq).Trim();
                string value = part.Substring(eq + 1).Trim();
                // Any Extended Properties key is refused here, whereas the real OleDbConnection
                // passes it on to the named provider.
                if (key.Equals("Extended Properties", StringComparison.OrdinalIgnoreCase))
                    throw new NotSupportedException("OleDb stand-in: only the site's Access database is served (through SQLite); \"" + value + "\" sources are not available.");
                if (key.Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    dataSource = value;
            }
            if (string.IsNullOrEmpty(dataSource))
                throw new InvalidOperationException("OleDb stand-in: the connection string has no Data Source.");
            string path = DataSourcePath(dataSource);
            if (!File.Exists(path)) Build(path);
            _sqlite = new SqliteConnection("Data Source=" + path + ";Version=3;Default Timeout=30");
            _sqlite.Open();
        }

        public void Close()
        {
            if (_sqlite != null)
            {
                _sqlite.Close();
                _sqlite.Dispose();
                _sqlite = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// 架构信息: 数据表列表(第3列 TABLE_NAME)
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            // Only the Tables schema is served and the restrictions argument is ignored, whereas
            // the real GetOleDbSchemaTable supports other schema GUIDs and filters the rows by the
            // restrictions given.
            if (schema != OleDbSchemaGuid.Tables)
                throw new NotSupportedException("OleDb stand-in: only OleDbSchemaGuid.Tables is available.");
            DataTable dt = new DataTable("Tables");
            dt.Columns.Add("TABLE_CATALOG", typeof(string));
            dt.Columns.Add("TABLE_SCHEMA", typeof(string));
            dt.Columns.Add("TABLE_NAME", typeof(string));
            dt.Columns.Add("TABLE_TYPE", typeof(string));
            using (SqliteCommand cmd = Sqlite.CreateCommand())
            {
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%' ORDER BY name";
                using (SqliteDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read()) dt.Rows.Add(DBNull.Value, DBNull.Value, rdr.GetString(0), "TABLE");
                }
            }
            return dt;
        }

        /// <summary>
        /// 已打开的SQLite连接
        /// </summary>
        internal SqliteConnection Sqlite
        {
            get
            {
                if (_sqlite == null) throw new InvalidOperationException("OleDb stand-in: the connection is not open.");
                return _sqlite;
            }
        }

        /// <summary>
        /// |DataDirectory| = AppDomain 的 "DataDirectory", 否则站点根目录下的 App_Data
        /// </summary>
        private static string DataSourcePath(string dataSource)
        {
            const string token = "|DataDirectory|";
            if (!dataSource.StartsWith(token, StringComparison.OrdinalIgnoreCase)) return dataSource;
            string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
            if (string.IsNullOrEmpty(dir))
            {
                string root = HttpRuntime.AppDomainAppPath;
                if (string.IsNullOrEmpty(root))
                    throw new InvalidOperationException("OleDb stand-in: |DataDirectory| is unknown outside a web application; set AppDomain data \"DataDirectory\".");
                dir = Path.Combine(root, "App_Data");
            }
            return Path.Combine(dir, dataSource.Substring(token.Length).Replace('\\', '/').TrimStart('/'));
        }

        /// <summary>
        /// 按数据文件同目录下的 schema.sql 建库(先写临时文件, 成功后改名)
        /// </summary>
        private static void Build(string path)
        {
            lock (_buildLock)
            {
                if (File.Exists(path)) return;
                string schema = Path.Combine(Path.GetDirectoryName(path), "schema.sql");
                if (!File.Exists(schema))
                    throw new FileNotFoundException("OleDb stand-in: the database file is missing and there is no schema script to build it from.", schema);
                string script = File.ReadAllText(schema, Encoding.UTF8);
                string temp = path + ".building";
                if (File.Exists(temp)) File.Delete(temp);
                using (SqliteConnection conn = new SqliteConnection("Data Source=" + temp + ";Version=3;"))
                {
                    conn.Open();
                    using (SqliteTransaction tran = conn.BeginTransaction())
                    using (SqliteCommand cmd = conn.CreateCommand())
                    {
                        cmd.Transaction = tran;
                        cmd.CommandText = script;
                        cmd.ExecuteNonQuery();
                        tran.Commit();
                    }
                    conn.Close();
                }
                File.Move(temp, path);
            }
        }
    }
}
