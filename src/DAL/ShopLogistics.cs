/*
 * Maps create, copy, delete, sort, open-flag and read calls for the ShopLogistics table onto
 * DBAccess, using constant table and column names. The Save list leaves out LogisticsID and
 * LogisticsSort, so ordering is only changed through UpdateSort. List sorts by LogisticsSort and
 * then ascending ID. Common.SqlWhereShopLogistics builds an open-only filter that can be passed to
 * List as sqlWhere.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 类说明：ShopLogistics 数据存取对象(DAL = Data Access Layer)
    /// 创建时间：2012/12/1 18:20:06
    /// 注意事项：严禁sql注入
    /// </summary>
    public class ShopLogistics
    {
        public const string TableName = "ShopLogistics";
        public const string TableKey = "LogisticsID";
        public const string TableOrderBy = "LogisticsSort ASC,LogisticsID ASC";
        public const string TableColumnsSave = "LogisticsName,LogisticsInterface,LogisticsCost,LogisticsRemark,LogisticsImage,LogisticsOpen";
        /// <summary>
        /// The read list adds LogisticsID and LogisticsSort to the Save columns.
        /// </summary>
        public const string TableColumns = "LogisticsID,LogisticsName,LogisticsInterface,LogisticsCost,LogisticsRemark,LogisticsImage,LogisticsOpen,LogisticsSort";

        /// <summary>
        /// 公共ModelBase数据存取对象方法：添加数据
        /// </summary>
        public static bool Save(ModelShopLogistics model)
        {
            // Insert and update both write the TableColumnsSave columns.
            return DBAccess.Save(model, TableName, TableKey,
                                TableColumnsSave);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：copy
        /// </summary>
        public static bool Copy(int id)
        {
            return DBAccess.Copy<ModelShopLogistics>(TableName, TableKey,
                                     TableColumnsSave, id, "LogisticsName");
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：批量修改open
        /// </summary>
        public static bool UpdateOpen(string ids, bool val)
        {
            // Open flags are changed in bulk on LogisticsOpen for the keys in ids.
            return DBAccess.UpdateOpen(TableName, TableKey, "LogisticsOpen", ids, val);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：修改sort
        /// </summary>
        public static bool UpdateSort(string ids, string sorts)
        {
            return DBAccess.UpdateSort(TableName, TableKey, "LogisticsSort", ids, sorts);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：删除数据
        /// </summary>
        public static bool Delete(string ids)
        {
            return DBAccess.Delete(TableName, TableKey, ids);
        }

        /// <summary>
        /// 公共ModelShopLogistics数据存取对象方法：查询编号
        /// </summary>
        public static ModelShopLogistics Entity(int id)
        {
            return DBAccess.Entity<ModelShopLogistics>(TableName, TableKey, TableColumns, id);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：实体数据集
        /// </summary>
        public static IList<ModelShopLogistics> List(string sqlWhere, string limit)
        {
            // The caller supplies both the where fragment and the limit; the ordering is fixed.
            return DBAccess.List<ModelShopLogistics>(TableName, TableColumns, sqlWhere, TableOrderBy, limit);
        }
    }
}
