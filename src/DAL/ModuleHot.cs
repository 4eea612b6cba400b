/*
 * Stores and joins "hot" markers, rows in ModuleHot that give an item of some menu a HotType, a
 * HotValue and a Sort position. The SqlLeftJoin builders produce a FROM fragment that other
 * queries can use to pull in these markers. Save upserts one marker keyed on type, menu, item and
 * value, and UpdateSort calls Save once for each id/sort pair. Delete removes markers for a menu
 * by item id.
 */
using System;
using System.Data.OleDb;
using System.Collections.Generic;


namespace peldarel.start.DAL
{
    /// <summary>
    ///	点击表数据访问类
    /// </summary>
    public class ModuleHot
    {
        public const string TableName = "ModuleHot";
        public const string TableKey = "HotKey";
        public const string TableOrderBy = "Sort ASC";
        public const string TableColumnsJson = "Sort,";
        public const string TableColumns = "HotType,MenuID,HotID,HotValue,Sort";

        public static string SqlLeftJoin(string tableName, string tableKey, string type, int hot)
        {
            // Example: tableName "ModuleNews", tableKey "ID", type "news", hot 1 gives "(<category
            // join>) LEFT JOIN ModuleHot ON (ModuleNews.ID=ModuleHot.HotID and
            // ModuleNews.MenuID=ModuleHot.MenuID and ModuleHot.HotType='news' and
            // ModuleHot.HotValue=1)". The parentheses around the inner join are the nesting Access
            // SQL needs for chained joins.
            string str = "({0}) LEFT JOIN {1} ON ({2}.{3}={1}.HotID and {2}.MenuID={1}.MenuID and {1}.HotType='{4}' and {1}.HotValue={5})";
            // Single quotes in type are doubled because it is placed inside a quoted literal. A
            // null type becomes an empty string.
            return string.Format(str, ModuleCategory.SqlLeftJoin(tableName), TableName, tableName, tableKey, (type ?? string.Empty).Replace("'", "''"), hot);
        }

        public static string SqlLeftJoinProduct(string tableName, string tableKey, string type, int hot)
        {
            string str = "({0}) LEFT JOIN {1} ON ({2}.{3}={1}.HotID and {2}.MenuID={1}.MenuID and {1}.HotType='{4}' and {1}.HotValue={5})";
            return string.Format(str, ModuleBrand.SqlLeftJoin(tableName), TableName, tableName, tableKey, (type ?? string.Empty).Replace("'", "''"), hot);
        }

        public static bool Save(string type, int menuid, int hot, int id, int sort)
        {
            // Array order HotType, MenuID, HotID, HotValue, Sort follows TableColumns, so the same
            // array serves the lookup, DBAccess.Add and DBAccess.Update.
            OleDbParameter[] parameters = {
					new OleDbParameter("@HotType", OleDbType.VarChar,20),
					new OleDbParameter("@MenuID", OleDbType.Integer, 4),
					new OleDbParameter("@HotID", OleDbType.Integer, 4),
					new OleDbParameter("@HotValue", OleDbType.Integer, 4),
					new OleDbParameter("@Sort", OleDbType.Integer, 4)};
            parameters[0].Value = type;
            parameters[1].Value = menuid;
            parameters[2].Value = id;
            parameters[3].Value = hot;
            parameters[4].Value = sort;
            int hot_id = DBAccess.ScalarInt(string.Format("SELECT HotKey FROM ModuleHot WHERE HotType=@HotType and MenuID=@MenuID and HotID=@HotID and HotValue=@HotValue"), parameters);
            // A ScalarInt result of 0 is taken to mean no existing marker, so a new row is
            // inserted. Otherwise that HotKey row is updated.
            if (hot_id == 0)
                return DBAccess.Add(TableName, TableColumns, parameters);
            return DBAccess.Update(TableName, TableKey, TableColumns, hot_id, parameters);
        }

        public static bool UpdateSort(string type, int menuid, int hot, string ids, string sorts)
        {
            // hot must be positive and both lists non-empty, or nothing is written. The method
            // returns true either way, and the result of each Save is ignored.
            if (hot > 0 && ids != "" && sorts != "")
            {
                string[] arrIds = ids.Split(',');
                string[] arrSorts = sorts.Split(',');
                // Pairs entries by index: ids "5,9" and sorts "1,2" give Save(...,5,1) and
                // Save(...,9,2). A non-numeric entry makes int.Parse throw, and a shorter sorts
                // list throws on indexing.
                for (int i = 0; i < arrIds.Length; i++)
                    Save(type, menuid, hot, int.Parse(arrIds[i]), int.Parse(arrSorts[i]));
            }
            return true;
        }

        public static bool Delete(int menuid, string ids)
        {
            List<string> safeIds = new List<string>();
            // Keeps only entries that parse as integers. For example "3, x,7" becomes "3,7".
            foreach (string item in (ids ?? string.Empty).Split(','))
            {
                int value;
                if (int.TryParse(item.Trim(), out value))
                    safeIds.Add(value.ToString());
            }
            // No valid id means no DELETE runs, and false is returned.
            if (safeIds.Count == 0) return false;
            return DBAccess.Delete(TableName, string.Format("AND MenuID={0} AND HotID IN({1})", menuid, string.Join(",", safeIds.ToArray())));
        }
    }
}
