/*
 * Converts between objects and ADO.NET data. Reflection maps public properties to DataTable
 * columns and back, and also fills entity properties from posted form fields. Other methods group
 * and sort parent/child lists, read Excel sheets through Jet OLE DB and '|'-separated text files
 * into DataTables, build JSON strings by hand, load and save objects as XML, and invoke a method
 * by name. Every method is static and no state is shared. ListTreeSort builds on
 * ListTreeDictionary, GetEntityForm on SetColumnValue, the JSON builders on JsonCharFilter, and
 * SerializerT and SerializerTCache on SerializerLoad.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Data.OleDb;
using System.Reflection;
using System.Xml;
using System.Security;

namespace peldarel.start
{
    /// <summary>
    /// Data通用函数类
    /// </summary>
    public class UtilsData
    {
        /// <summary>
        /// 取得DataRow单元中某列列名的值，该列列名不存在则返回空
        /// </summary>
        /// <param name="dr">DataRow对象</param>
        /// <param name="column">要取值的列名</param>
        /// <returns></returns>
        public static string RowValue(DataRow dr, string column)
        {
            // A null row yields an empty string instead of throwing; a column that exists but
            // holds DBNull also ends as an empty string, because DBNull.ToString returns "".
            if (dr == null)
                return string.Empty;

            // Columns.Contains lets a caller ask for a column the query did not select without
            // getting an ArgumentException from the indexer.
            if (dr.Table.Columns.Contains(column))
                return dr[column].ToString();
            
            return string.Empty;
        }

        #region List与DataTable互转的方法

        /// <summary>
        /// List转成DataTable
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objlist"></param>
        /// <returns></returns>
        public static DataTable ListToDataTable<T>(IList<T> objlist)
        {
            // An empty or null list returns null, not an empty table, so callers must check for
            // null before reading Rows.
            if (objlist == null || objlist.Count==0)
            {
                return null;
            }

            //创建表结构   
            DataTable dt = new DataTable(typeof(T).Name);
            DataColumn tempcolumn;
            DataRow row;
            // Only public instance properties become columns, in the order GetProperties returns
            // them.
            PropertyInfo[] pis = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (T item in objlist)
            {
                row = dt.NewRow();
                for (int i = 0, j = pis.Length; i < j; i++)
                {
                    // Columns are created while the first item is walked; for later items the
                    // column already exists, so the schema check adds each column once.
                    PropertyInfo temppi = pis[i];
                    string tempName = temppi.Name; //返回与此 PropertyInfo 实例关联的属性的名称。

                    //创建表结构   
                    if (dt.Columns[tempName] == null)
                    {
                        // DataColumn does not take Nullable<>, so such a property gets a column of its underlying type.
                        tempcolumn = new DataColumn(tempName, Nullable.GetUnderlyingType(temppi.PropertyType) ?? temppi.PropertyType);
                        dt.Columns.Add(tempcolumn);
                    }

                    // A null property value is stored as DBNull.Value, since a DataRow cell cannot
                    // hold a CLR null.
                    row[tempName] = temppi.GetValue(item, null) ?? DBNull.Value;
                }
                dt.Rows.Add(row);
            }
            return dt;
        }

        /// <summary>
        /// 对象转DataRow
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static DataRow ModelToDataRow<T>(T obj)
        {
            //创建表结构   
            DataTable dt = new DataTable(typeof(T).Name);
            DataColumn tempcolumn;
            DataRow row;
            // Builds a one-row table from a single object with the same column rules as
            // ListToDataTable, including the Nullable unwrapping and DBNull for null values.
            PropertyInfo[] pis = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            //创建一行
            row = dt.NewRow();
            for (int i = 0, j = pis.Length; i < j; i++)
            {
                PropertyInfo temppi = pis[i];
                string tempName = temppi.Name; //返回与此 PropertyInfo 实例关联的属性的名称。

                //创建表结构   
                if (dt.Columns[tempName] == null)
                {
                    tempcolumn = new DataColumn(tempName, Nullable.GetUnderlyingType(temppi.PropertyType) ?? temppi.PropertyType);
                    dt.Columns.Add(tempcolumn);
                }
                row[tempName] = temppi.GetValue(obj, null) ?? DBNull.Value;
            }
            dt.Rows.Add(row);

            // The returned row stays attached to the new table, so its Table property exposes the
            // column schema built here.
            return dt.Rows[0];
        }

        /// <summary>
        /// 2行DataRow转1行DataRow
        /// </summary>
        /// <param name="dr1"></param>
        /// <param name="dr2"></param>
        /// <returns></returns>
        public static DataRow DataRowAndRow(DataRow dr1, DataRow dr2)
        {
            //创建表结构   
            DataTable dt = dr1.Table.Clone();
            // The clone copies only dr1's schema, not its rows; dr2's columns are added by name
            // only, which makes them string columns, and a name already present in dr1 makes Add
            // throw DuplicateNameException.
            for (int i = 0; i < dr2.Table.Columns.Count; i++)
                dt.Columns.Add(dr2.Table.Columns[i].ColumnName);
            //创建一行
            DataRow row;
            row = dt.NewRow();
            for (int i = 0; i < dr1.Table.Columns.Count; i++)
                row[dr1.Table.Columns[i].ColumnName] = dr1[dr1.Table.Columns[i].ColumnName];
            for (int i = 0; i < dr2.Table.Columns.Count; i++)
                row[dr2.Table.Columns[i].ColumnName] = dr2[dr2.Table.Columns[i].ColumnName].ToString();

            dt.Rows.Add(row);
            return dt.Rows[0];
        }

        /// <summary>
        /// List列表重新排序(比如分类栏目的排序:从顶级ID开始排序)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="columnID"></param>
        /// <param name="columnTopID"></param>
        /// <returns></returns>
        public static IList<T> ListTreeSort<T>(IList<T> list, string columnID, string columnTopID)
        {
            // An empty list is returned as the same instance; any other input produces a new list.
            if (list.Count == 0)
                return list;

            // Items are grouped by parent ID. The top level is expected under key 0; with no item
            // under parent 0 the list comes back empty.
            Dictionary<int, IList<T>> dic = ListTreeDictionary<T>(list, columnTopID);

            // From here list refers to a new List<T>, so the caller's list is left unchanged.
            list = new List<T>();
            if (!dic.ContainsKey(0)) return list;
            // Activator.CreateInstance requires T to have a public parameterless constructor; the
            // instance is made only to get its runtime type for the property lookups.
            Type t = Activator.CreateInstance<T>().GetType();
            foreach (T ob in dic[0])
            {
                list.Add(ob);
                // Only two levels are produced: each top item followed by its direct children.
                // Example: items {Id 1, parent 0}, {Id 2, parent 1}, {Id 3, parent 2} give 1, 2;
                // item 3 is left out because its parent is not a top item.
                int id = Convert.ToInt32(t.GetProperty(columnID).GetValue(ob, null));
                if (dic.ContainsKey(id))
                {
                    foreach (T ob2 in dic[id])
                        list.Add(ob2);
                }
            }
            return list;
        }
        /// <summary>
        /// Groups items by the integer value of the columnTopID property, keeping input order
        /// within each group; ListTreeSort treats key 0 as the root.
        /// </summary>
        public static Dictionary<int, IList<T>> ListTreeDictionary<T>(IList<T> list, string columnTopID)
        {
            //先给字典按 父id 分组
            Dictionary<int, IList<T>> dic = new Dictionary<int, IList<T>>();

            if (list.Count == 0)
                return dic;

            Type t = Activator.CreateInstance<T>().GetType();
            // A null parent value converts to 0 through Convert.ToInt32, so such items join the
            // top group; a property name that does not exist makes GetProperty return null and the
            // lookup throw.
            foreach (T model in list)
            {
                //取得其父类的ID
                int topId = Convert.ToInt32(t.GetProperty(columnTopID).GetValue(model, null));

                //下列判断检查是否在字典中存在其分类
                if (!dic.ContainsKey(topId))
                    dic.Add(topId, new List<T>());

                dic[topId].Add(model);
            }
            return dic;
        }
        /// <summary>
        /// 把DataTable类型转成特定Model类型的List(泛型)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static IList<T> DataTableToList<T>(DataTable dt)
        {
            IList<T> list = new List<T>();
            T model = default(T);
            foreach (DataRow dr in dt.Rows)
            {
                model = Activator.CreateInstance<T>();
                foreach (DataColumn dc in dr.Table.Columns)
                {
                    // Every column of dt needs a public settable property of the same name on T;
                    // GetProperty returns null for a missing one and SetValue then throws.
                    PropertyInfo pi = model.GetType().GetProperty(dc.ColumnName);
                    if (dr[dc.ColumnName] != DBNull.Value)
                    {
                        // SetValue does not convert, so the cell's type must be assignable to the
                        // property type; an Int64 cell for an Int32 property throws
                        // ArgumentException.
                        pi.SetValue(model, dr[dc.ColumnName], null);
                    }
                    else
                    {
                        pi.SetValue(model, null, null);
                    }
                }
                list.Add(model);
            }
            return list;
        }
        #endregion

        #region 实体类赋值方法

        /// <summary>
        /// 赋值类方法
        /// </summary>
        /// <param name="columns"></param>
        /// <returns></returns>
        public static T GetEntityForm<T>(string columns)
        {
            //实例化对象
            T obj = Activator.CreateInstance<T>();
            // Starts from a new T, which needs a public parameterless constructor, then fills it
            // from the posted form.
            return GetEntityForm<T>(obj, columns);
        }

        /// <summary>
        /// 赋值类方法
        /// </summary>
        /// <param name="columns"></param>
        /// <returns></returns>
        public static T GetEntityForm<T>(T obj, string columns)
        {
            //获取传值
            System.Collections.Specialized.NameValueCollection form = UtilsRequest.HttpForm();
            //赋值
            foreach (string column in columns.Split(','))
                SetColumnValue<T>(obj, obj.GetType().GetProperty(column).PropertyType.ToString(), column, UtilsRequest.FormString(column));
            // Columns is split on ',' with no trimming, so "Id, Name" looks up " Name"; each name
            // must match a public property, or PropertyType is read from null and throws before
            // SetColumnValue's catch can apply.
            return obj;
        }

        /// <summary>
        /// 赋值类方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <param name="column"></param>
        /// <param name="value"></param>
        public static void SetEntity<T>(T model, string column, string value)
        {
            // The string is assigned as is, so the property must be of type string; an unknown
            // property name makes GetProperty return null and the call throw.
            model.GetType().GetProperty(column).SetValue(model, value, null);
        }

        /// <summary>
        /// 赋值类方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <param name="column"></param>
        /// <param name="value"></param>
        public static void SetEntity<T>(T model, string column, int value)
        {
            // The boxed int is assigned without conversion, so the property must accept an Int32.
            model.GetType().GetProperty(column).SetValue(model, value, null);
        }

        /// <summary>
        /// model取值类方法
        /// </summary>
        /// <returns></returns>
        public static Object GetTObject<T>(T model, string name)
        {
            // Returns the raw boxed property value, or null for a null reference property.
            return model.GetType().GetProperty(name).GetValue(model, null);
        }

        /// <summary>
        /// model取值类方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetTString<T>(T model, string name)
        {
            // Convert.ToString turns a null property value into an empty string, which lets the
            // JSON builders write "" for it.
            return Convert.ToString(model.GetType().GetProperty(name).GetValue(model, null));
        }

        /// <summary>
        /// model取值类方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static int GetTInt<T>(T model, string name)
        {
            // Convert.ToInt32 returns 0 for null and throws FormatException for a string that is
            // not a number.
            return Convert.ToInt32(model.GetType().GetProperty(name).GetValue(model, null));
        }

        /// <summary>
        /// 赋值方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="model"></param>
        /// <param name="type"></param>
        /// <param name="column"></param>
        /// <param name="value"></param>
        public static void SetColumnValue<T>(T model, String type, string column, Object value)
        {
            try
            {
                // type is a property type's full name from Type.ToString, e.g. "System.Int32"; a
                // Nullable property reports "System.Nullable`1[System.Int32]" and so reaches the
                // default branch.
                switch (type)
                {
                    case "System.String":
                        model.GetType().GetProperty(column).SetValue(model, UtilsAs.DBString(value), null);
                        break;
                    case "System.Int32":
                    case "System.Int16":
                    case "System.Byte":
                    case "System.SByte":
                        // The value goes through UtilsAs.DBInt32 first, then Convert.ChangeType
                        // narrows it to the property's own type; e.g. 300 for a Byte property
                        // throws OverflowException, which the catch below reports.
                        model.GetType().GetProperty(column).SetValue(model, Convert.ChangeType(UtilsAs.DBInt32(value), model.GetType().GetProperty(column).PropertyType), null);
                        break;
                    case "System.Boolean":
                    case "System.UInt64":
                        // Boolean and UInt64 properties share this branch, both filled from
                        // UtilsAs.DBBoolean through Convert.ChangeType.
                        model.GetType().GetProperty(column).SetValue(model, Convert.ChangeType(UtilsAs.DBBoolean(value), model.GetType().GetProperty(column).PropertyType), null);
                        break;
                    case "System.Date":
                    case "System.DateTime":
                        // The UtilsAs.DBDateTime result is assigned without a further ChangeType
                        // step.
                        model.GetType().GetProperty(column).SetValue(model, UtilsAs.DBDateTime(value), null);
                        break;
                    case "System.Decimal":
                    case "System.Single":
                    case "System.Float":
                    case "System.Double":
                        // Decimal, Single and Double properties are all read through
                        // UtilsAs.DBDecimal and then converted to the property's type by
                        // Convert.ChangeType.
                        model.GetType().GetProperty(column).SetValue(model, Convert.ChangeType(UtilsAs.DBDecimal(value), model.GetType().GetProperty(column).PropertyType), null);
                        break;
                    default:
                        // Any other type gets the trimmed text of value; unless the property
                        // accepts a string, SetValue throws and the catch reports it, and a null
                        // value throws as well.
                        model.GetType().GetProperty(column).SetValue(model, value.ToString().Trim(), null);
                        break;
                }
            }
            catch
            {
                // A failure in the switch is not rethrown; the column name goes to
                // UtilsRequest.Write and the property keeps its previous value.
                UtilsRequest.Write("Model赋值失败：" + column);
            }
        }
        #endregion

        #region EXCEL、CSV返回表格的方法

        /// <summary>
        /// 取得EXCEL内容,返回表格类型
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static DataTable ExcelDataTable(string filePath, string fileName)
        {
            //连接字符串
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(filePath, fileName) + ";Extended Properties=Excel 8.0;";
            // The using block closes the connection even if a step below throws.
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                //打开连接
                connection.Open();
                string querySentence = "";
                OleDbDataAdapter adapter = null;
                DataSet dataSet = null;
                //查询
                querySentence = "select * from [" + connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null).Rows[0][2] + "]";
                // The adapter gets the connection string, not the open connection, so Fill opens
                // and closes a connection of its own; the query names the first row of the tables
                // schema, whose column 2 is TABLE_NAME, so only the first listed sheet is read.
                adapter = new OleDbDataAdapter(querySentence, connectionString);
                dataSet = new DataSet();
                adapter.Fill(dataSet);
                connection.Close();
                // Only the first table of the filled set is returned.
                return dataSet.Tables[0];
            }
        }

        /// <summary>
        /// 取得EXCEL内容,返回表格类型
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static DataTable ExcelDataTableName(string filePath, string fileName)
        {
            //连接字符串
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(filePath, fileName) + ";Extended Properties=Excel 8.0;";
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            {
                //打开连接
                connection.Open();
                // Returns the OLE DB tables schema itself, one row per sheet or named range with
                // the name in TABLE_NAME; ExcelDataTable reads the first of these rows.
                DataTable dt = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);
                connection.Close();
                return dt;
            }
        }

        /// <summary>
        /// 取得CSV内容,返回表格类型
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static DataTable CsvDataTable(string filePath, string fileName)
        {
            int columns = 0;
            System.Data.DataTable dataTable = new System.Data.DataTable("myTableName");
            DataColumn column;
            DataRow row;

            StreamReader linesObj = new StreamReader(Path.Combine(filePath, fileName));
            string line;
            string[] tmpArray;

            while ((line = linesObj.ReadLine()) != null)
            {
                // Each line is split on '|'. The first line names the columns, a longer line adds
                // only the columns it lacks, and every line then adds one row holding its values.
                tmpArray = line.Split('|');
                // columns holds this line's field count, which can be fewer than the table's
                // columns; the cells past it in the new row stay DBNull.
                columns = tmpArray.Length;
                // Starting at the current column count, only fields beyond the existing columns
                // create new ones, named by this line's text. Example: a first line "a|b" makes
                // columns a and b; a later "1|2|3" adds a column named 3.
                for (int i = dataTable.Columns.Count; i < tmpArray.Length; i++)
                {
                    column = new System.Data.DataColumn(tmpArray[i]);
                    dataTable.Columns.Add(column);
                }
                row = dataTable.NewRow();
                for (int i = 0; i < columns; i++)
                {
                    row[i] = tmpArray[i];
                }
                dataTable.Rows.Add(row);
            }
            linesObj.Dispose();
            linesObj.Close();
            return dataTable;
        }
        #endregion

        #region XML函数

        /// <summary>
        /// 将给定对象的值转换为有效的 XML 元素文本。
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Escape(string str)
        {
            // SecurityElement.Escape replaces <, >, &, the double quote and the apostrophe with
            // XML entities, and returns null for null input.
            return System.Security.SecurityElement.Escape(str);
        }

        /// <summary>
        /// 取得XML文件里的指定XPath路径下的XmlNodeList(XPath查询nodes)
        /// </summary>
        /// <param name="xmlPath"></param>
        /// <param name="xmlRegex"></param>
        /// <returns></returns>
        public static XmlNodeList GetXmlNodeList(string xmlPath, string xmlRegex)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // A null XmlResolver keeps Load from fetching external DTDs or entities the file
            // refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(UtilsRequest.MapPath(xmlPath));
            // The path goes through UtilsRequest.MapPath before loading; SelectNodes returns an
            // empty list, not null, when nothing matches the XPath.
            return xmlDoc.SelectNodes(xmlRegex);
        }

        /// <summary>
        /// 取得XML某节点中属性attr的值
        /// </summary>
        /// <param name="node"></param>
        /// <param name="attr"></param>
        /// <returns></returns>
        public static string XmlAttrText(XmlNode node, string attr)
        {
            if (node == null || node.Attributes[attr] == null)
                return string.Empty;

            // InnerText of an attribute is its value with entity references already resolved.
            return node.Attributes[attr].InnerText;
        }
        #endregion

        #region JSON函数

        /// <summary>
        /// 数据转换成JSON的格式方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="jsonName"></param>
        /// <param name="cl"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static string DataListToJson<T>(string jsonName, string cl, IList<T> list)
        {
            //拼JSON字符串
            StringBuilder json = new StringBuilder();
            // Example: jsonName "rows", cl "Id,Name" and one item give
            // {"rows":[{"Id":"1","Name":"a"}]}; a null or empty list gives {"rows":[]}.
            json.Append("{\"" + jsonName + "\":[");
            if (list != null && list.Count > 0)
            {
                Type t = Activator.CreateInstance<T>().GetType();
                // cl is split on ',' without trimming, and each name must be a public property of
                // the item or GetTString throws.
                string[] lists = cl.Split(',');
                for (int i = 0; i < list.Count; i++)
                {
                    json.Append("{");
                    for (int j = 0; j < lists.Length; j++)
                    {
                        // Each listed property is read through GetTString, so a null property value
                        // gives an empty string. Every value is written as a JSON string.
                        json.Append("\"" + lists[j] + "\":\"" + JsonCharFilter(GetTString<T>(list[i], lists[j])) + "\"");
                        if (j < lists.Length - 1)
                            json.Append(",");
                    }
                    json.Append("}");
                    // The comma goes only between items, so the array never ends with one.
                    if (i < list.Count - 1)
                        json.Append(",");
                }
            }
            json.Append("]}");
            return json.ToString();
        }

        /// <summary>
        /// 数据转换成JSON的格式方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cl"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public static string DataModelToJson<T>(string cl, T model)
        {
            //拼JSON字符串
            StringBuilder json = new StringBuilder();
            json.Append("{");
            // A null model yields "{}"; otherwise each listed property becomes a quoted string
            // member in cl's order.
            if (model!=null)
            {
                Type t = Activator.CreateInstance<T>().GetType();
                string[] lists = cl.Split(',');
                for (int j = 0; j < lists.Length; j++)
                {
                    json.Append("\"" + lists[j] + "\":\"" + JsonCharFilter(GetTString<T>(model, lists[j])) + "\"");
                    if (j < lists.Length - 1)
                        json.Append(",");
                }
            }
            json.Append("}");
            return json.ToString();
        }

        /// <summary>
        /// 数据转换成JSON的格式方法
        /// </summary>
        /// <param name="jsonName"></param>
        /// <param name="cl"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string DataTableToJson(string jsonName, string cl, DataTable dt)
        {
            //拼JSON字符串
            StringBuilder json = new StringBuilder();
            json.Append("{\"" + jsonName + "\":[");
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    json.Append("{");
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        // Wrapping both cl and the column name in commas makes each match exact:
                        // with cl "Id,Name", ",Id,Name," contains ",Id," but not ",UserId,". An
                        // empty cl selects every column.
                        if (cl == string.Empty || ("," + cl + ",").IndexOf("," + dt.Columns[j].ColumnName + ",") > -1)
                        {
                            // Cells go through ToString, so DBNull becomes an empty string and
                            // numbers and dates appear in the current culture's text form, always
                            // quoted.
                            json.Append("\"" + dt.Columns[j].ColumnName + "\":\"" + JsonCharFilter(dt.Rows[i][j].ToString()) + "\"");
                            // A comma follows every selected column except the table's last one,
                            // so when the last column is not selected a trailing comma is left for
                            // the removal step below.
                            if (j < dt.Columns.Count - 1)
                                json.Append(",");
                        }
                    }
                    //最后一列未选出时去掉多余的逗号
                    if (json[json.Length - 1] == ',') json.Length--;
                    json.Append("}");
                    if (i < dt.Rows.Count - 1)
                        json.Append(",");
                }
            }
            //关闭JSON
            json.Append("]}");
            return json.ToString();
        }

        /// <summary>
        /// 数据转换成JSON的格式方法
        /// </summary>
        /// <param name="cl"></param>
        /// <param name="dr"></param>
        /// <returns></returns>
        public static string DataRowToJson(string cl, DataRow dr)
        {
            //拼JSON字符串
            StringBuilder json = new StringBuilder();
            json.Append("{");
            if (dr != null)
            {
                for (int i = 0; i < dr.Table.Columns.Count; i++)
                {
                    // Same exact-name selection and trailing-comma handling as DataTableToJson; a
                    // null row gives "{}".
                    if (cl == string.Empty || ("," + cl + ",").IndexOf("," + dr.Table.Columns[i].ColumnName + ",") > -1)
                    {
                        json.Append("\"" + dr.Table.Columns[i].ColumnName + "\":\"" + JsonCharFilter(dr[i].ToString()) + "\"");
                        if (i < dr.Table.Columns.Count - 1)
                            json.Append(",");
                    }
                }
                //最后一列未选出时去掉多余的逗号
                if (json[json.Length - 1] == ',') json.Length--;
            }
            json.Append("}");
            return json.ToString();
        }

        /// <summary>
        /// JSON特殊字符过滤
        /// </summary>
        /// <param name="sourceStr"></param>
        /// <returns></returns>
        public static string JsonCharFilter(string sourceStr)
        {
            // Backslashes are doubled first so the backslashes added by later replacements are not
            // doubled again. Example: a"b\c becomes a\"b\\c. A null input throws.
            sourceStr = sourceStr.Replace(@"\", @"\\");
            sourceStr = sourceStr.Replace("\"", "\\\"");
            sourceStr = sourceStr.Replace("\b", "\\b");
            sourceStr = sourceStr.Replace("\t", "\\t");
            sourceStr = sourceStr.Replace("\n", "\\n");
            sourceStr = sourceStr.Replace("\n", "\\n");
            // Among control characters only backspace, tab, newline, form feed and carriage return
            // are escaped; others below U+0020 pass through unchanged.
            sourceStr = sourceStr.Replace("\f", "\\f");
            sourceStr = sourceStr.Replace("\r", "\\r");
            return sourceStr;
        }
        #endregion

        #region 序列化帮助类

        /// <summary>
        /// 序列化对象到特定文件返回T类型的对象(单例可用于配置类的读取)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static T SerializerT<T>(string filename)
        {
            // SerializerLoad returns null on any failure, so a reference type T gets null, while
            // for a value type T the unboxing cast throws.
            return (T)SerializerLoad(typeof(T), filename);
        }


        /// <summary>
        /// 序列化对象到特定文件返回T类型的对象缓存优先(单例可用于配置类的读取)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static T SerializerTCache<T>(string filename, string cachename)
        {
            // A cache hit returns the cached object cast to T; on a miss the file is read, and the
            // result is not stored in the cache here.
            return UtilsCache.Exists(cachename) ? (T)UtilsCache.Value(cachename) : SerializerT<T>(filename);
        }

        /// <summary>
        /// 序列化对象到特定文件
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool SerializerSave(object obj, string filename)
        {
            FileStream fs = null;
            try
            {
                // FileMode.Create truncates an existing file before writing, so a failure during
                // Serialize can leave it partly written.
                fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(obj.GetType());
                xs.Serialize(fs, obj);
                return true;
            }
            catch
            {
                // Any exception, including one from the XmlSerializer constructor for a type it
                // cannot handle, is reported only as false.
                return false;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// 反序列化文件返回对象
        /// </summary>
        /// <param name="type"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static object SerializerLoad(Type type, string filename)
        {
            FileStream fs = null;
            try
            {
                // FileShare.ReadWrite lets the file be opened while another stream, such as one
                // from SerializerSave, holds it for writing.
                fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(type);
                return xs.Deserialize(fs);
            }
            catch
            {
                // A missing file, unreadable XML or a type mismatch all return null rather than
                // throwing.
                return null;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
        }
        #endregion

        #region 反射方法执行 GetMethod

        /// <summary>
        /// 用于xy.net／peldarel.bee框架的三级或多级核心反射调用方法
        /// 实现调用模块，类库，方法，输出返回值的统一调用
        /// </summary>
        /// <param name="t">反序列化对象</param>
        /// <param name="method">方法名</param>
        /// <param name="objs">参数数组</param>
        /// <returns></returns>
        public static object GetMethod(Type t, string method, object[] objs)
        {
            //反射执行方法
            MethodInfo methodInfo = t.GetMethod(method);
            // Type.GetMethod finds a public method by name only; an overloaded name throws
            // AmbiguousMatchException and an unknown one leaves methodInfo null. For a static
            // method the target argument is ignored, and objs must match the parameters in count
            // and type.
            return methodInfo.Invoke(t, objs);
        }
        #endregion
    }
}
