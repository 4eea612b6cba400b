/*
 * Builds SQL text for a Jet OLE DB (Access) database and copies query results onto model objects
 * by column name. The write helpers turn a comma-separated column list into bracketed column names
 * plus @-named parameters, whose values UtilsData reads from the model's members of the same name.
 * Save chooses insert or update by whether the model's key member is 0. The read helpers compose a
 * statement, open a reader through ResultReader and copy each field into a new T with
 * UtilsData.SetColumnValue. Most Where helpers return fragments starting with " and ", which
 * callers append after a fixed WHERE 1=1. Each operation opens its own connection from DBString.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.OleDb;
using System.Text.RegularExpressions;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 数据库访问类
    /// </summary>
    public class DBAccess
    {
        #region#添加/修改/复制
        /// <summary>
        /// 添加/修改
        /// </summary>
        public static bool Save<T>(T model, string tableName, string tableKey, string sqlSave)
        {
            // The same column list serves both the insert and the update.
            return Save(model, tableName, tableKey, sqlSave, sqlSave);
        }
        /// <summary>
        /// 添加/修改
        /// </summary>
        public static bool Save<T>(T model, string tableName, string tableKey, string sqlAdd, string sqlUpdate)
        {
            // The key member's value decides the path. A value of 0 means a new record, so an
            // INSERT runs. Any other value becomes the literal key in the UPDATE's WHERE clause.
            int id = UtilsData.GetTInt(model, tableKey);
            if (id == 0)
            {
                return Add(model, tableName, sqlAdd);
            }
            else
            {
                return Update(model, tableName, tableKey, sqlUpdate, id);
            }
        }
        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add<T>(T model, string tableName, string tableColumns)
        {
            // Parameter values are read from the model in tableColumns order, which matches the
            // placeholder order built below; OLE DB binds text-command parameters by position, not
            // by name.
            return Add(tableName, tableColumns, SetCommandParms(tableColumns, model));
        }
        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(string tableName, string tableColumns, OleDbParameter[] parms)
        {
            // For example, tableColumns "Title,Sort" gives INSERT INTO T([Title],[Sort])
            // Values(@Title,@Sort).
            return ExecuteNonQuery(string.Format("INSERT INTO {0}({1}) Values({2})", tableName, "[" + tableColumns.Replace(",", "],[") + "]", "@" + tableColumns.Replace(",", ",@")), parms);
        }
        /// <summary>
        /// 修改
        /// </summary>
        public static bool Update<T>(T model, string tableName, string tableKey, string tableColumns, int id)
        {
            // The key is not among the parameters; the id is written into the SQL text.
            return Update(tableName, tableKey, tableColumns, id, SetCommandParms(tableColumns, model));
        }
        /// <summary>
        /// 修改
        /// </summary>
        public static bool Update(string tableName, string tableKey, string tableColumns, int id, OleDbParameter[] parms)
        {
            StringBuilder sb = new StringBuilder();
            // Each column becomes [col]=@col, and the trailing comma is then removed. For example,
            // "Title,Sort" with key ID and id 5 gives Update T SET [Title]=@Title,[Sort]=@Sort
            // WHERE ID=5.
            foreach (string item in UtilsString.Split(tableColumns))
            {
                sb.AppendFormat("[{0}]=@{0},", item);
            }
            return ExecuteNonQuery(string.Format("Update {0} SET {1} WHERE {2}={3}", tableName, UtilsString.LastCharClear(sb.ToString()), tableKey, id), parms);
        }
        /// <summary>
        /// 复制
        /// </summary>
        public static bool Copy<T>(string tableName, string tableKey, string tableColumns, int id, string title)
        {
            // The key column is added to the read list so the loaded model carries its id. If no
            // row is found, the key stays at its default and the check below returns false.
            T model = Entity<T>(tableName, tableKey, tableColumns + "," + tableKey, id);
            if (UtilsData.GetTInt(model, tableKey) > 0)
            {
                // The key is reset to 0 and the title gets a _Copy suffix. The insert then writes
                // only tableColumns, so the key itself is not part of the new row's values.
                UtilsData.SetEntity<T>(model, tableKey, 0);
                UtilsData.SetEntity<T>(model, title, UtilsData.GetTString(model, title) + "_Copy");
                return Add(model, tableName, tableColumns);
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 设置sql参数
        /// </summary>
        public static OleDbParameter[] SetCommandParms<T>(string columns, T model)
        {
            List<OleDbParameter> parms = new List<OleDbParameter>();
            foreach (string item in UtilsString.Split(columns))
            {
                // One parameter for each column, named @column and valued from the model member of
                // the same name.
                parms.Add(new OleDbParameter("@" + item, UtilsData.GetTObject(model, item)));
            }
            return parms.ToArray();
        }
        #endregion
        #region#批量 更新/删除 操作
        /// <summary>
        /// 统计计数+1
        /// </summary>
        public static bool UpdateTotal(string tableName, string tableKey, string tableColumns, int id)
        {
            // For example, this produces UPDATE T SET Hits=Hits+1 WHERE ID=7. The column is not
            // bracketed here.
            return ExecuteNonQuery(string.Format("UPDATE {0} SET {2}={2}+1 WHERE {1}={3}", tableName, tableKey, tableColumns, id));
        }
        /// <summary>
        /// 更新一组列字段值，支持批量操作
        /// </summary>
        public static bool UpdateState(string tableName, string tableKey, string tableColumns, string ids, int val)
        {
            // ids passes through SqlIds, so a non-integer entry throws ArgumentException before
            // any SQL runs. The result is true only if at least one row changed.
            return ExecuteNonQuery(string.Format("UPDATE {0} SET [{2}]={3} WHERE {1} in({4})", tableName, tableKey, tableColumns, val, SqlIds(ids)));
        }
        /// <summary>
        /// 数据库更新，支持批量
        /// </summary>
        public static bool UpdateOpen(string tableName, string tableKey, string tableColumns, string ids, bool val)
        {
            // The bool is formatted into the SQL text as True or False.
            return ExecuteNonQuery(string.Format("UPDATE {0} SET [{2}]={3} WHERE {1} in({4})", tableName, tableKey, tableColumns, val, SqlIds(ids)));
        }
        /// <summary>
        /// 更新排序，支持批量
        /// </summary>
        public static bool UpdateSort(string tableName, string tableKey, string tableColumns, string ids, string sorts)
        {
            // ids and sorts are parallel comma lists: the i-th sort value goes to the row whose
            // key is the i-th id, with one UPDATE per pair. The result is true once every
            // statement has run, whatever the row counts; if either list is empty the result is
            // false.
            if (ids != "" && sorts != "")
            {
                string[] ida = ids.Split(',');
                string[] sorta = sorts.Split(',');
                for (int i = 0; i < ida.Length; i++)
                {
                    // Both values go through SqlIds, so each must parse as an integer.
                    ExecuteNonQuery(string.Format("UPDATE {0} SET {2}={3} WHERE {1}={4}", tableName, tableKey, tableColumns, SqlIds(sorta[i]), SqlIds(ida[i])));
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 删除，支持批量操作
        /// </summary>
        public static bool Delete(string tableName, string tableKey, string ids)
        {
            // For example, ids "3, 5" becomes DELETE FROM T WHERE ID in(3,5), because SqlIds trims
            // each item.
            return ExecuteNonQuery(string.Format("DELETE FROM {0} WHERE {1} in({2})", tableName, tableKey, SqlIds(ids)));
        }
        /// <summary>
        /// 删除
        /// </summary>
        public static bool Delete(string tableName, string sqlWhere)
        {
            // sqlWhere is appended as given after WHERE 1=1, so it must begin with " and " like
            // the Where helpers' output. An empty string matches every row.
            return ExecuteNonQuery(string.Format("DELETE FROM {0} WHERE 1=1 {1}", tableName, sqlWhere));
        }
        #endregion
        #region #检测数据记录是否存在 Exists/Identity/Count
        /// <summary>
        /// 检测数据记录是否存在
        /// </summary>
        public static bool Exists(string tableName, string sqlWhere)
        {
            // True when the count is above zero.
            return ScalarBoolean(string.Format("SELECT COUNT(*) FROM {0} WHERE 1=1 {1}", tableName, sqlWhere));
        }
        /// <summary>
        /// 检测数据记录是否存在
        /// </summary>
        public static bool Exists(string tableName, string tableKey, int id, string sqlWhere)
        {
            // A positive id excludes the row with that key, so the check looks only at other
            // matching records.
            if (id > 0) sqlWhere += DBAccess.WhereIntNoEquals(tableKey, id);
            // ScalarBoolean converts the first key found. With no rows, ExecuteScalar returns
            // null, Convert.ToInt32 turns that into 0, and the result is false.
            return ScalarBoolean(string.Format("SELECT {0} FROM {1} WHERE 1=1 {2}", tableKey, tableName, sqlWhere));
        }
        /// <summary>
        /// 根据条件查找数据记录主键
        /// </summary>
        public static int Identity(string tableName, string tableKey, string sqlWhere)
        {
            // Returns the highest key among matching rows, or 0 when nothing matches, because the
            // null scalar converts to 0.
            return ScalarInt(string.Format("SELECT TOP 1 {0} FROM {1} WHERE 1=1 {2} ORDER BY {0} DESC", tableKey, tableName, sqlWhere));
        }
        /// <summary>
        /// 计数
        /// </summary>
        public static int Count(string tableName, string tableKey, string sqlWhere)
        {
            return ScalarInt(string.Format("SELECT COUNT({1}) FROM {0} WHERE 1=1 {2}", tableName, tableKey, sqlWhere));
        }
        #endregion
        #region#读取实体
        /// <summary>
        /// 读取实体
        /// </summary>
        public static T Entity<T>(string tableName, string tableKey, string tableColumns, int id)
        {
            // Id 0 returns a fresh default instance without touching the database.
            if (id == 0) return Activator.CreateInstance<T>();
            return Entity<T>(string.Format("SELECT {2} FROM {0} WHERE {1}={3}", tableName, tableKey, SqlReplaceKeys(tableColumns), id));
        }
        /// <summary>
        /// 读取实体
        /// </summary>
        public static T Entity<T>(string tableName, string tableColumns, string sqlWhere, string orderBy)
        {
            // TOP 1 combined with the caller's ORDER BY decides which row is returned.
            return Entity<T>(string.Format("SELECT TOP 1 {1} FROM {0} WHERE 1=1 {2} ORDER BY {3}", tableName, SqlReplaceKeys(tableColumns), sqlWhere, orderBy));
        }
        /// <summary>
        /// 读取上一个
        /// </summary>
        public static T EntityPrev<T>(string tableName, string tableKey, string tableColumns, int id, string sqlWhere)
        {
            // The previous record is the one with the largest key below id. sqlWhere follows
            // directly and must start with " and ".
            return Entity<T>(string.Format("SELECT TOP 1 {0} FROM {1} WHERE {2} < {3} {4} ORDER BY {2} DESC", SqlReplaceKeys(tableColumns), tableName, tableKey, id, sqlWhere));
        }
        /// <summary>
        /// 读取下一个
        /// </summary>
        public static T EntityNext<T>(string tableName, string tableKey, string tableColumns, int id, string sqlWhere)
        {
            // The next record is the one with the smallest key above id, under the same sqlWhere
            // rule as EntityPrev.
            return Entity<T>(string.Format("SELECT TOP 1 {0} FROM {1} WHERE {2} > {3} {4} ORDER BY {2} ASC", SqlReplaceKeys(tableColumns), tableName, tableKey, id, sqlWhere));
        }
        /// <summary>
        /// 读取实体
        /// </summary>
        public static T Entity<T>(string sql)
        {
            // The reader was opened with CloseConnection, so disposing it also closes the
            // connection that ResultReader opened.
            using (OleDbDataReader rdr = ResultReader(sql))
            {
                T model = Activator.CreateInstance<T>();
                // Only the first row is read. With no rows, the model keeps its default values.
                // Each field is set by column name, and its CLR type name is passed along.
                if (rdr.Read())
                {
                    for (int i = 0; i < rdr.FieldCount; i++)
                    {
                        UtilsData.SetColumnValue<T>(model, rdr.GetFieldType(i).ToString(), rdr.GetName(i), rdr[i]);
                    }
                }
                rdr.Close();
                return model;
            }
        }
        #endregion
        #region#读取列表
        /// <summary>
        /// 读取主键列表
        /// </summary>
        public static IList<int> ListInt(string tableName, string tableKey, string sqlWhere, string limit)
        {
            // SqlLimit adds TOP n only for a positive limit. There is no ORDER BY, so rows come
            // back in whatever order the database returns them.
            return ListInt(string.Format("SELECT {3} {0} FROM {1} WHERE 1=1 {2}", tableKey, tableName, sqlWhere, SqlLimit(limit)));
        }
        /// <summary>
        /// 读取主键列表
        /// </summary>
        public static IList<int> ListInt(string sql)
        {
            // Only the first column is read; each value goes through its string form to
            // UtilsAs.AsInt.
            using (OleDbDataReader rdr = ResultReader(sql))
            {
                IList<int> lst = new List<int>();
                while (rdr.Read()) lst.Add(UtilsAs.AsInt(rdr[0].ToString()));
                return lst;
            }
        }
        /// <summary>
        /// 读取列表(无分页)
        /// </summary>
        public static IList<T> List<T>(string tableName, string tableColumns, string sqlWhere, string sqlOrderby, string limit)
        {
            // For example, limit "10" gives SELECT TOP 10 [Title],[Sort] FROM T WHERE 1=1 ...
            // ORDER BY ....
            return List<T>(string.Format("SELECT {4} {1} FROM {0} WHERE 1=1 {2} ORDER BY {3}", tableName, SqlReplaceKeys(tableColumns), sqlWhere, sqlOrderby, SqlLimit(limit)));
        }
        #region# ListPager 获得某页列表
        /// <summary>
        /// 获得某页列表
        /// </summary>
        public static IList<T> ListPager<T>(string tableName, string tableKey, string tableColumns, string sqlWhere, string sqlOrderBy, ModelConfigPager pager)
        {
            // An empty join string makes the table itself the FROM source.
            return ListPager<T>(string.Empty, tableName, tableKey, tableColumns, sqlWhere, sqlOrderBy, pager);
        }
        /// <summary>
        /// Builds one page with nested TOP queries. The inner query takes the first topStart keys
        /// in the requested order. The middle query keeps the last topLocal of those by reading
        /// them in reverse order. The outer query restores the requested order. Keys must be unique
        /// because the levels are linked by IN on the key. Example: 23 records, page size 10,
        /// StartIndex 20. Since 30 &gt; 23, topStart is 23 and topLocal is 3, which yields the last
        /// three rows. When all records fit on one page, a single plain query is used instead.
        /// </summary>
        public static IList<T> ListPager<T>(string tableJoin, string tableName, string tableKey, string tableColumns, string sqlWhere, string sqlOrderBy, ModelConfigPager pager)
        {
            string sql = string.Empty;
            if (tableJoin == string.Empty) tableJoin = tableName;
            if (pager.RecordCount > pager.PageSize)
            {
                // The reversed order lets TOP pick rows from the tail of the first topStart rows.
                string orderbyReverse = SqlOrderReverse(sqlOrderBy);
                int topLocal = 0;
                int topStart;
                // The page runs past the end, so it takes only the remainder. With 23 records and
                // page size 10 that remainder is 3.
                if (pager.StartIndex + pager.PageSize > pager.RecordCount)
                {
                    topStart = pager.RecordCount;
                    topLocal = pager.RecordCount % pager.PageSize;
                }
                else
                {
                    // A full page: PageSize rows ending at StartIndex+PageSize.
                    topStart = pager.StartIndex + pager.PageSize;
                    topLocal = pager.PageSize;
                }
                sql = string.Format("SELECT {5} FROM {6} WHERE {1} IN (SELECT TOP {4} {1} FROM {6} WHERE {1} IN (SELECT TOP {0} {1} FROM {6} WHERE 1=1 {3} ORDER BY {7}) ORDER BY {8}) ORDER BY {7}",
                    topStart,
                    tableKey,
                    tableName,
                    sqlWhere,
                    topLocal,
                    SqlReplaceKeys(tableColumns),
                    tableJoin,
                    sqlOrderBy,
                    orderbyReverse);
            }
            else
            {
                // Every record fits on one page, so no nesting is needed.
                sql = string.Format("SELECT {0} FROM {1} WHERE 1=1 {2} ORDER BY {3}", SqlReplaceKeys(tableColumns), tableJoin, sqlWhere, sqlOrderBy);
            }
            return List<T>(sql);
        }
        #endregion
        /// <summary>
        /// 读取列表
        /// </summary>
        public static IList<T> List<T>(string sql)
        {
            // Each row becomes a new T, with fields mapped by column name as in Entity<T>(string).
            // An empty result gives an empty list.
            using (OleDbDataReader rdr = ResultReader(sql))
            {
                IList<T> lst = new List<T>();
                while (rdr.Read())
                {
                    T model = Activator.CreateInstance<T>();
                    for (int i = 0; i < rdr.FieldCount; i++)
                    {
                        UtilsData.SetColumnValue<T>(model, rdr.GetFieldType(i).ToString(), rdr.GetName(i), rdr[i]);
                    }
                    lst.Add(model);
                }
                rdr.Close();
                return lst;
            }
        }
        #endregion
        #region#SQL语句拼接
        /// <summary>
        /// 根据列给表[]加上
        /// </summary>
        public static string SqlReplaceKey(string columnName)
        {
            // Names containing a dot (table.column) or a parenthesis (a function call) are kept as
            // is; others get brackets. For example, Title becomes [Title], and a.Title is
            // unchanged.
            return columnName.IndexOf(".") != -1 || columnName.IndexOf("(") != -1 ? columnName : "[" + columnName + "]";
        }
        /// <summary>
        /// 根据列给表[]加上
        /// </summary>
        public static string SqlReplaceKeys(string columnName)
        {
            // Each comma item without a dot is bracketed; unlike SqlReplaceKey, parentheses are
            // not checked. Every item adds a trailing comma, and the final step strips it. For
            // example, "Title,a.ID" gives [Title],a.ID.
            string[] columns = columnName.Split(',');
            columnName = string.Empty;
            foreach (string key in columns)
            {
                columnName += key.IndexOf(".") == -1 ? "[" + key + "]," : key + ",";
            }
            string last = UtilsString.LastChar(columnName);
            if (last == "[") columnName = UtilsString.LastCharClear(columnName, 2);
            else if (last == ",") columnName = UtilsString.LastCharClear(columnName);
            return columnName;
        }
        /// <summary>
        /// 两张表关联
        /// </summary>
        public static string SqlLeftJoin(string tableName1, string tableName2, string tableKey)
        {
            // For example, ("A","B","ID") gives A LEFT JOIN B ON A.ID=B.ID.
            return string.Format("{0} LEFT JOIN {1} ON {0}.{2}={1}.{2}", tableName1, tableName2, tableKey);
        }
        /// <summary>
        /// 两张表关联
        /// </summary>
        public static string SqlLeftJoin(string sql, string tableName1, string tableName2, string tableKey)
        {
            // Wraps an existing join in parentheses so that further LEFT JOINs can be chained onto
            // it. tableName1 names the table inside sql whose key is matched.
            return string.Format("({3}) LEFT JOIN {1} ON {0}.{2}={1}.{2}", tableName1, tableName2, tableKey, sql);
        }
        /// <summary>
        /// where in拼接,支持""拼接(为空时解决查询问题)
        /// </summary>
        public static string WhereIn(string column, string ids)
        {
            // An empty ids returns no fragment, so the query is left unfiltered rather than ending
            // up with an empty in().
            return ids != string.Empty ? string.Format(" and {0} in({1}) ", SqlReplaceKey(column), SqlIds(ids)) : "";
        }
        /// <summary>
        /// 拼接 and boolean=true/false
        /// </summary>
        public static string WhereBoolean(string column, bool val)
        {
            // The bool is written into the SQL as True or False.
            return string.Format(" and {0}={1} ", SqlReplaceKey(column), val);
        }
        /// <summary>
        /// 根据传入值如果为0就返回空,拼接 and column=val
        /// </summary>
        public static string WhereIntEqualsNull(string column, int val)
        {
            // A value of 0 means no filter.
            return val == 0 ? string.Empty : WhereIntEquals(column, val);
        }
        /// <summary>
        /// 表达式有传入值条件,拼接 and column=val
        /// </summary>
        public static string WhereIntEquals(string column, int val)
        {
            return string.Format(" and {0}={1} ", SqlReplaceKey(column), val);
        }
        /// <summary>
        /// 表达式无传入值条件,拼接 and column<>val
        /// </summary>
        public static string WhereIntNoEquals(string column, int val)
        {
            return string.Format(" and {0}<>{1} ", SqlReplaceKey(column), val);
        }
        /// <summary>
        /// 表达式有传入值条件,拼接 and (a=val OR b=val)
        /// </summary>
        public static string WhereIntInEquals(string column1, string column2, int val)
        {
            // A value of 0 means no filter; otherwise either column may match.
            return val == 0 ? string.Empty : string.Format(" and ({0}={2} OR {1}={2}) ", SqlReplaceKey(column1), SqlReplaceKey(column2), val);
        }
        /// <summary>
        /// 有为空值判断,拼接 and column='val'
        /// </summary>
        public static string WhereStringEqualsNull(string column, string val)
        {
            // An empty string means no filter; null still goes on to WhereStringEquals.
            return val == string.Empty ? string.Empty : WhereStringEquals(column, val);
        }
        /// <summary>
        /// 表达式有传入值条件,拼接 and column=val
        /// </summary>
        public static string WhereStringEquals(string column, string val)
        {
            // Single quotes are doubled so the value stays inside the literal. A null value
            // formats as empty text, which gives column=''.
            return string.Format(" and {0}='{1}' ", SqlReplaceKey(column), val == null ? val : val.Replace("'", "''"));
        }
        /// <summary>
        /// 有为空值判断,拼接 and column like '%val%'
        /// </summary>
        public static string WhereLike(string column, string val)
        {
            // Blank or whitespace-only input gives no filter; otherwise the value is matched as a
            // substring, with its quotes doubled.
            return string.IsNullOrEmpty(val.Trim()) ? string.Empty : string.Format(" and {0} like '%{1}%' ", SqlReplaceKey(column), val.Replace("'", "''"));
        }
        /// <summary>
        /// TOP
        /// </summary>
        public static string SqlLimit(string limit)
        {
            // No TOP clause is added unless UtilsAs.AsInt turns limit into a positive number.
            return UtilsAs.AsInt(limit) > 0 ? string.Format("TOP {0}", limit) : "";
        }
        /// <summary>
        /// orderby排序
        /// </summary>
        public static string SqlOrderBy(string sqlOrderBy)
        {
            return sqlOrderBy != "" ? string.Format("ORDER BY {0} ", sqlOrderBy) : "";
        }
        /// <summary>
        /// 根据ids进行排序
        /// </summary>
        public static string SqlOrderByIDIn(string sqlOrderBy, string ids, string tableKey)
        {
            // "rand" becomes a random order: RND(-seed*key) gives each row a value based on its
            // key, and a fresh Guid-seeded value per call changes the order between calls.
            if (sqlOrderBy == "rand")
            {
                Random rnd = new Random(Guid.NewGuid().GetHashCode());
                int seedVal = rnd.Next();
                sqlOrderBy = "RND(" + (-seedVal) + "*" + tableKey + ")";
            }
            else if (sqlOrderBy == string.Empty && ids != string.Empty)
            {
                // With no order given and an ids list, rows follow the position of their key
                // within ids. For example, ids "5,2" gives instr(',5,2,',','&ID&','), so key 5
                // sorts before key 2.
                sqlOrderBy = string.Format("instr(',{0},',','&{1}&',')", SqlIds(ids), tableKey);
            }
            return sqlOrderBy;
        }
        /// <summary>
        /// 有传入排序用传入,无则默认
        /// </summary>
        public static string SqlOrderBy(string orderby, string orderbydef)
        {
            return orderby == string.Empty ? orderbydef : orderby;
        }
        /// <summary>
        /// 反转排序(逐项反转末尾的方向词,引号内的逗号不分项,列名不变)
        /// </summary>
        private static string SqlOrderReverse(string sqlOrderBy)
        {
            // Splits on commas outside single-quoted text; the lookahead requires an even number
            // of quotes from the comma to the end. Each item's trailing asc or desc is flipped,
            // and an item with no direction counts as ascending and gets desc. For example, "Sort
            // asc, ID" gives "Sort desc, ID desc".
            string[] items = Regex.Split(sqlOrderBy, ",(?=(?:[^']*'[^']*')*[^']*$)");
            for (int i = 0; i < items.Length; i++)
            {
                Match m = Regex.Match(items[i], @"^(.*?)\s+(asc|desc)\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (m.Success) items[i] = m.Groups[1].Value + (m.Groups[2].Value.ToLower() == "desc" ? " asc" : " desc");
                else items[i] = items[i].TrimEnd() + " desc";
            }
            return string.Join(",", items);
        }
        /// <summary>
        /// 逗号分隔的整数列表
        /// </summary>
        private static string SqlIds(string ids)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(ids)) return ids;
            string[] items = ids.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                string item = items[i].Trim();
                // Empty items are kept, so "1,,2" stays "1,,2".
                if (item == string.Empty)
                {
                    items[i] = item;
                    continue;
                }
                int n;
                // An item that is not an integer throws ArgumentException. Parsing also normalizes
                // each item, so " 007" becomes 7.
                if (!int.TryParse(item, out n)) throw new ArgumentException("ids");
                items[i] = n.ToString();
            }
            return string.Join(",", items);
        }
        #endregion
        #region#基础数据库操作
        /// <summary>
        /// 链接字符串
        /// </summary>
        private static string DBString
        {
            // ADO.NET resolves |DataDirectory| to the application's data directory. The file name
            // is read from configuration on every access.
            get { return string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|{0}", ConfigBase.Entity.DataBaseName); }
        }
        /// <summary>
        /// 数值字符串
        /// </summary>
        public static int ExecuteNonQueryInt(string sql, params OleDbParameter[] parameters)
        {
            using (OleDbConnection conn = new OleDbConnection(DBString))
            {
                OleDbCommand cmd = new OleDbCommand();
                PrepareCommand(cmd, conn, sql, parameters);
                int val = cmd.ExecuteNonQuery();
                // Parameters are cleared because an OleDbParameter can belong to only one
                // collection at a time; this lets the same objects be added to another command.
                cmd.Parameters.Clear();
                return val;
            }
        }
        /// <summary>
        /// 布尔字符串
        /// </summary>
        public static bool ExecuteNonQuery(string sql, params OleDbParameter[] parameters)
        {
            // True only if at least one row was affected.
            return ExecuteNonQueryInt(sql, parameters) > 0;
        }
        /// <summary>
        /// 得到统计对象
        /// </summary>
        public static object ScalarObject(string sql, params OleDbParameter[] parameters)
        {
            using (OleDbConnection conn = new OleDbConnection(DBString))
            {
                OleDbCommand cmd = new OleDbCommand();
                PrepareCommand(cmd, conn, sql, parameters);
                // ExecuteScalar returns null when the query yields no rows.
                object val = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                return val;
            }
        }
        /// <summary>
        /// 得到统计对象
        /// </summary>
        public static string ScalarString(string sql, params OleDbParameter[] parameters)
        {
            return ScalarObject(sql, parameters).ToString();
        }
        /// <summary>
        /// 得到统计对象
        /// </summary>
        public static int ScalarInt(string sql, params OleDbParameter[] parameters)
        {
            // Convert.ToInt32 turns a null scalar into 0.
            return Convert.ToInt32(ScalarObject(sql, parameters));
        }
        /// <summary>
        /// 得到统计对象
        /// </summary>
        public static bool ScalarBoolean(string sql, params OleDbParameter[] parameters)
        {
            return ScalarInt(sql, parameters) > 0;
        }
        /// <summary>
        /// 得到一行的数据
        /// </summary>
        public static OleDbDataReader ResultReader(string sql, params OleDbParameter[] parameters)
        {
            // The connection is not in a using block because it must stay open while the caller
            // reads. CloseConnection ties its lifetime to the reader, so callers must dispose the
            // reader.
            OleDbConnection conn = new OleDbConnection(DBString);
            OleDbCommand cmd = new OleDbCommand();
            OleDbDataReader val;
            try
            {
                PrepareCommand(cmd, conn, sql, parameters);
                val = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {//出错时关闭已打开的连接
                conn.Close();
                throw;
            }
            cmd.Parameters.Clear();
            return val;
        }
        /// <summary>
        /// 得到一个DataTable
        /// </summary>
        public static DataTable ResultDataTable(string sql, params OleDbParameter[] parameters)
        {
            using (OleDbConnection conn = new OleDbConnection(DBString))
            {
                OleDbCommand cmd = new OleDbCommand();
                PrepareCommand(cmd, conn, sql, parameters);
                // Fill runs on the connection that PrepareCommand has already opened.
                OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);
                using (DataTable dataTable = new DataTable())
                {
                    adapter.Fill(dataTable);
                    adapter.Dispose();
                    return dataTable;
                }
            }
        }
        /// <summary>
        /// 填充命令,准备好要执行的sql和链接
        /// </summary>
        private static void PrepareCommand(OleDbCommand cmd, OleDbConnection conn, string sql, OleDbParameter[] cmdParms)
        {
            // The connection is opened only if it is not already open, and the caller's using
            // block closes it.
            if (conn.State != ConnectionState.Open) conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = sql;
            cmd.CommandType = CommandType.Text;
            // A null parameter array adds nothing.
            if (cmdParms != null) cmd.Parameters.AddRange(cmdParms);
        }
        #endregion
    }
}
