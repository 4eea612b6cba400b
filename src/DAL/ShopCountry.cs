using System.Collections.Generic;
using System.Data.SqlClient;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 类说明：ShopCountry 数据存取对象(DAL = Data Access Layer)
    /// 创建时间：2012/11/29 14:46:02
    /// 注意事项：严禁sql注入
    /// </summary>
    public class ShopCountry
    {
        public const string TableName = "ShopCountry";
        public const string TableKey = "CountryID";
        public const string TableOrderBy = "CountrySort Asc,CountryName ASC";
        /// <summary>
        /// Here the open flag is written by Save, unlike in SysGather. CountrySort is also written
        /// by Save, so its value comes from the model.
        /// </summary>
        public const string TableColumnsSave = "CountryName,CountryLogogram,CountryFreight,CountryOpen,CountrySort";
        public const string TableColumns = "CountryID,CountryName,CountryLogogram,CountryFreight,CountryOpen,CountrySort";

        /// <summary>
        /// 公共ModelBase数据存取对象方法：添加数据
        /// </summary>
        public static bool Save(ModelShopCountry model)
        {
            // Only one column list is passed, unlike in the gather classes, so insert and update
            // both use TableColumnsSave.
            return DBAccess.Save(model, TableName, TableKey,
                                TableColumnsSave);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：copy
        /// </summary>
        public static bool Copy(int id)
        {
            // CountryName is passed to Copy so that the copy can be told apart by name.
            return DBAccess.Copy<ModelShopCountry>(TableName, TableKey,
                                     TableColumnsSave, id, "CountryName");
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：批量修改open
        /// </summary>
        public static bool UpdateOpen(string ids, bool val)
        {
            return DBAccess.UpdateOpen(TableName, TableKey, "CountryOpen", ids, val);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：修改sort
        /// </summary>
        public static bool UpdateSort(string ids, string sorts)
        {
            return DBAccess.UpdateSort(TableName, TableKey, "CountrySort", ids, sorts);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：删除数据
        /// </summary>
        public static bool Delete(string ids)
        {
            return DBAccess.Delete(TableName, TableKey, ids);
        }

        /// <summary>
        /// 公共ModelShopCountry数据存取对象方法：查询编号
        /// </summary>
        public static ModelShopCountry Entity(int id)
        {
            // This is a plain read of the table, with no join.
            return DBAccess.Entity<ModelShopCountry>(TableName, TableKey, TableColumns, id);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：实体数据集
        /// </summary>
        public static IList<ModelShopCountry> List(string sqlWhere, string limit)
        {
            // Rows come back ordered by sort and then by name.
            return DBAccess.List<ModelShopCountry>(TableName, TableColumns, sqlWhere, TableOrderBy, limit);
        }
    }
}
