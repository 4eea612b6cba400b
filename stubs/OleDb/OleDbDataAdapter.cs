// Stand-in for System.Data.OleDb over SQLite (Mono has no OleDb and there is no Jet engine).
// OleDbDataAdapter: Fill only (a select into a DataTable / DataSet), as the site's code uses it.

namespace System.Data.OleDb
{
    /// <summary>
    /// 数据适配器(仅填充)
    /// </summary>
    public sealed class OleDbDataAdapter : IDisposable
    {
        private readonly OleDbCommand _selectCommand;
        private readonly string _connectionString;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            _selectCommand = selectCommand;
        }

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            _selectCommand = new OleDbCommand(selectCommandText, null);
            // The connection is created only inside Fill and detached again afterwards, whereas
            // the real OleDbDataAdapter gives the select command a new OleDbConnection already in
            // this constructor.
            _connectionString = selectConnectionString;
        }

        /// <summary>
        /// 填充到数据集的表 "Table"
        /// </summary>
        public int Fill(DataSet dataSet)
        {
            DataTable dt = dataSet.Tables.Contains("Table") ? dataSet.Tables["Table"] : dataSet.Tables.Add("Table");
            return Fill(dt);
        }

        /// <summary>
        /// 填充数据表, 返回行数; 连接用后恢复原状态
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            OleDbConnection own = null;
            if (_selectCommand.Connection == null)
            {
                own = new OleDbConnection(_connectionString);
                _selectCommand.Connection = own;
            }
            bool opened = _selectCommand.Connection.State != ConnectionState.Open;
            if (opened) _selectCommand.Connection.Open();
            try
            {
                int rows = 0;
                using (OleDbDataReader rdr = _selectCommand.ExecuteReader(CommandBehavior.Default))
                {
                    int[] map = new int[rdr.FieldCount];
                    System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
                    for (int i = 0; i < rdr.FieldCount; i++)
                    {
                        string name = rdr.GetName(i);
                        if (string.IsNullOrEmpty(name)) name = "Column" + (i + 1);
                        if (names.Exists(x => string.Equals(x, name, StringComparison.OrdinalIgnoreCase)))
                        {
                            // 同名列(多表查询)依次加序号, 同 DbDataAdapter
                            int n = 1;
                            while (names.Exists(x => string.Equals(x, name + n, StringComparison.OrdinalIgnoreCase))) n++;
                            name = name + n;
                        }
                        names.Add(name);
                        if (!dataTable.Columns.Contains(name))
                            dataTable.Columns.Add(name, rdr.IsDeclared(i) ? rdr.GetFieldType(i) : typeof(object));
                        map[i] = dataTable.Columns.IndexOf(name);
                    }
                    while (rdr.Read())
                    {
                        DataRow row = dataTable.NewRow();
                        for (int i = 0; i < map.Length; i++) row[map[i]] = rdr[i];
                        dataTable.Rows.Add(row);
                        rows++;
                    }
                }
                return rows;
            }
            finally
            {
                if (opened) _selectCommand.Connection.Close();
                if (own != null) _selectCommand.Connection = null;
            }
        }

        public void Dispose()
        {
        }
    }
}
