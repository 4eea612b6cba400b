// Stand-in for System.Data.OleDb over SQLite (Mono has no OleDb and there is no Jet engine).
// OleDbDataReader reports the column types Access would: SQLite integers (Int64) come back as
// Int32 (Access Long), BIT columns as Boolean, MONEY columns as Decimal, TEXT as String
// (dates are TEXT: the models keep them as strings).
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// 只进数据读取器
    /// </summary>
    public sealed class OleDbDataReader : IDisposable
    {
        private readonly SqliteCommand _command;
        private readonly SqliteDataReader _reader;
        private readonly OleDbConnection _closeWith;
        private bool _closed;

        internal OleDbDataReader(SqliteCommand command, SqliteDataReader reader, OleDbConnection closeWith)
        {
            _command = command;
            _reader = reader;
            _closeWith = closeWith;
        }

        public int FieldCount { get { return _reader.FieldCount; } }

        public bool Read()
        {
            return _reader.Read();
        }

        public string GetName(int ordinal)
        {
            return _reader.GetName(ordinal);
        }

        /// <summary>
        /// 列类型(Int64 报告为 Int32); 表达式列(如 Sum 子查询)为空值时也报告 Int32, 同 Jet 的 Long 合计
        /// </summary>
        public Type GetFieldType(int ordinal)
        {
            Type type = _reader.GetFieldType(ordinal);
            return type == typeof(long) || type == typeof(object) ? typeof(int) : type;
        }

        public object this[int ordinal]
        {
            get
            {
                object value = _reader.GetValue(ordinal);
                return value is long ? (object)Convert.ToInt32((long)value) : value;
            }
        }

        /// <summary>
        /// 列是否有声明类型(表字段), 表达式列没有
        /// </summary>
        internal bool IsDeclared(int ordinal)
        {
            return !string.IsNullOrEmpty(_reader.GetDataTypeName(ordinal)) && _reader.GetFieldType(ordinal) != typeof(object);
        }

        public void Close()
        {
            if (_closed) return;
            _closed = true;
            _reader.Close();
            _command.Dispose();
            if (_closeWith != null) _closeWith.Close();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
