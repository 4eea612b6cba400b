/*
 * Maps create, copy, delete, sort, open-flag and read calls for the ShopCurrency table onto
 * generic DBAccess calls. The table, key and column lists are held as constants. TableColumnsSave
 * leaves out CurrencyID and CurrencySort, so Save writes neither. Sort changes go through
 * UpdateSort, and Entity and List read both values back through TableColumns. TableOrderBy ranks
 * rows by sort and then ascending ID, for both List and the Entity overload that takes no id.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 类说明：ShopCurrency 数据存取对象(DAL = Data Access Layer)
    /// 创建时间：2012/11/21 16:31:03
    /// 注意事项：严禁sql注入
    /// </summary>
    public class ShopCurrency
    {
        public const string TableName = "ShopCurrency";
        public const string TableKey = "CurrencyID";
        public const string TableOrderBy = "CurrencySort ASC,CurrencyID ASC";
        public const string TableColumnsSave = "CurrencyName,CurrencyExchangeRate,CurrencySymbol,CurrencyImage,CurrencyType,CurrencyOpen";
        /// <summary>
        /// This read list adds the key and CurrencySort to the Save columns.
        /// </summary>
        public const string TableColumns = "CurrencyID,CurrencyName,CurrencyExchangeRate,CurrencySymbol,CurrencyImage,CurrencyType,CurrencyOpen,CurrencySort";

        /// <summary>
        /// 公共ModelBase数据存取对象方法：添加数据
        /// </summary>
        public static bool Save(ModelShopCurrency model)
        {
            return DBAccess.Save(model, TableName, TableKey,
                                TableColumnsSave);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：copy
        /// </summary>
        public static bool Copy(int id)
        {
            return DBAccess.Copy<ModelShopCurrency>(TableName, TableKey,
                                     TableColumnsSave, id, "CurrencyName");
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：批量修改open
        /// </summary>
        public static bool UpdateOpen(string ids, bool val)
        {
            return DBAccess.UpdateOpen(TableName, TableKey, "CurrencyOpen", ids, val);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：修改sort
        /// </summary>
        public static bool UpdateSort(string ids, string sorts)
        {
            return DBAccess.UpdateSort(TableName, TableKey, "CurrencySort", ids, sorts);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：删除数据
        /// </summary>
        public static bool Delete(string ids)
        {
            return DBAccess.Delete(TableName, TableKey, ids);
        }

        /// <summary>
        /// 公共ModelShopCurrency数据存取对象方法：查询编号
        /// </summary>
        public static ModelShopCurrency Entity(int id)
        {
            return DBAccess.Entity<ModelShopCurrency>(TableName, TableKey, TableColumns, id);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：按排序查询首条数据
        /// </summary>
        public static ModelShopCurrency Entity()
        {
            // An empty where clause with TableOrderBy returns the first row by CurrencySort and
            // then lowest CurrencyID, whether or not it is open. For example, with sorts 2 and 1
            // it picks the row with sort 1.
            return DBAccess.Entity<ModelShopCurrency>(TableName, TableColumns, "", TableOrderBy);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：实体数据集
        /// </summary>
        public static IList<ModelShopCurrency> List(string sqlWhere, string limit)
        {
            // sqlWhere and limit are passed through unchanged; the ordering is always
            // TableOrderBy.
            return DBAccess.List<ModelShopCurrency>(TableName, TableColumns, sqlWhere, TableOrderBy, limit);
        }
    }
}
