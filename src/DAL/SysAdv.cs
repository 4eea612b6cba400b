/*
 * Data access for advertisement rows. It fixes the column lists used when inserting, updating and
 * reading, and forwards each call to the generic DBAccess helpers with this table's name and key.
 * Visibility and ordering are changed through dedicated calls rather than Save.
 */
using System;
using System.Data.OleDb;
using System.Collections.Generic;


namespace peldarel.start.DAL
{
    /// <summary>
    ///	广告表数据访问类
    /// </summary>
    public class SysAdv
    {
        public const string TableName = "SysAdv";
        public const string TableKey = "AdvID";
        public const string TableOrderBy = "AdvSort ASC,AdvID ASC";
        /// <summary>
        /// Ends with a comma so it can be prefixed to TableColumnsAdd. These columns are written
        /// only on insert, so AdvAboutID and AdvLanguage cannot change through Save afterwards.
        /// </summary>
        public const string TableColumnsConst = "AdvAboutID,AdvLanguage,";
        public const string TableColumnsAdd = "AdvName,AdvHref,AdvTarget,AdvImage,AdvDate,AdvMonth,AdvRemark,AdvOpen";
        /// <summary>
        /// AdvOpen is insert-only and AdvSort is in neither list, so those two change only through
        /// UpdateOpen and UpdateSort.
        /// </summary>
        public const string TableColumnsUpdate = "AdvName,AdvHref,AdvTarget,AdvImage,AdvDate,AdvMonth,AdvRemark";
        public const string TableColumns = "AdvID,AdvName,AdvHref,AdvTarget,AdvImage,AdvDate,AdvMonth,AdvRemark,AdvOpen,AdvSort";

        public static bool Save(ModelSysAdv model)
        {
            return DBAccess.Save<ModelSysAdv>(model, TableName, TableKey, TableColumnsConst + TableColumnsAdd, TableColumnsUpdate);
        }

        public static bool UpdateOpen(string ids, bool val)
        {
            return DBAccess.UpdateOpen(TableName, TableKey, "AdvOpen", ids, val);
        }

        public static bool UpdateSort(string ids, string sorts)
        {
            return DBAccess.UpdateSort(TableName, TableKey, "AdvSort", ids, sorts);
        }

        public static bool Delete(string ids)
        {
            return DBAccess.Delete(TableName, TableKey, ids);
        }

        public static ModelSysAdv Entity(int id)
        {
            return DBAccess.Entity<ModelSysAdv>(TableName, TableKey, TableColumns, id);
        }

        public static IList<ModelSysAdv> List(string sqlWhere, string limit)
        {
            return DBAccess.List<ModelSysAdv>(TableName, TableColumns, sqlWhere, TableOrderBy, limit);
        }

        public static IList<ModelSysAdv> ListPager(ModelConfigPager pager, string sqlWhere, string sqlOrderBy)
        {
            // The caller's order and the default AdvSort/AdvID order are both passed to
            // DBAccess.SqlOrderBy, which produces the final ORDER BY.
            return DBAccess.ListPager<ModelSysAdv>(TableName, TableKey, TableColumns, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), pager);
        }

        public static int Count(string sqlWhere)
        {
            return DBAccess.Count(TableName, TableKey, sqlWhere);
        }
    }
}
