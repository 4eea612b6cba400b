// Stand-in for System.Data.OleDb over SQLite (Mono has no OleDb and there is no Jet engine).
// OleDbCommand turns the Jet SQL text into SQLite SQL (JetSql) and binds the parameters by position,
// as Jet does, before handing the statement on to Mono.Data.Sqlite.
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// SQL命令(Jet SQL, 由SQLite执行)
    /// </summary>
    public sealed class OleDbCommand
    {
        private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();
        private OleDbConnection _connection;
        private string _commandText = string.Empty;
        private CommandType _commandType = CommandType.Text;

        public OleDbCommand()
        {
        }

        internal OleDbCommand(string commandText, OleDbConnection connection)
        {
            _commandText = commandText;
            _connection = connection;
        }

        public OleDbConnection Connection { get { return _connection; } set { _connection = value; } }

        public string CommandText { get { return _commandText; } set { _commandText = value ?? string.Empty; } }

        public CommandType CommandType { get { return _commandType; } set { _commandType = value; } }

        public OleDbParameterCollection Parameters { get { return _parameters; } }

        /// <summary>
        /// 执行, 返回受影响的行数
        /// </summary>
        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = Prepare())
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 第一行第一列, 无结果时为 null
        /// </summary>
        public object ExecuteScalar()
        {
            using (OleDbDataReader rdr = ExecuteReader(CommandBehavior.Default))
            {
                return rdr.Read() ? rdr[0] : null;
            }
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            SqliteCommand cmd = Prepare();
            return new OleDbDataReader(cmd, cmd.ExecuteReader(), (behavior & CommandBehavior.CloseConnection) != 0 ? _connection : null);
        }

        /// <summary>
        /// 转换SQL并按位置绑定参数
        /// </summary>
        private SqliteCommand Prepare()
        {
            if (_connection == null || _connection.State != ConnectionState.Open)
                throw new InvalidOperationException("OleDb stand-in: the command needs an open connection.");
            if (_commandType != CommandType.Text)
                throw new NotSupportedException("OleDb stand-in: only CommandType.Text is available.");
            int count;
            string sql = JetSql.ToSqlite(_commandText, out count);
            IList<OleDbParameter> items = _parameters.Items;
            if (count > items.Count)
                throw new InvalidOperationException("No value given for one or more required parameters.");
            SqliteCommand cmd = _connection.Sqlite.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < count; i++)
                cmd.Parameters.Add(new SqliteParameter("@p" + i, SqliteValue(items[i].Value)));
            return cmd;
        }

        /// <summary>
        /// 参数值: null → DBNull, 布尔 → 1/0, 日期 → 文本
        /// </summary>
        private static object SqliteValue(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is bool) return (bool)value ? 1 : 0;
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            return value;
        }
    }
}
