/*
 * Data access for link rows arranged as a tree through LinkTopID. Calls go to the generic DBAccess
 * helpers with this table's column lists. ListTree fetches rows in type, parent and sort order,
 * then hands them to UtilsData.ListTreeSort using LinkID as the key and LinkTopID as the parent
 * column.
 */
using System.Data.OleDb;
using System.Collections.Generic;


namespace peldarel.start.DAL
{
    /// <summary>
    ///	友情链接表数据访问类
    /// </summary>
    public class SysLink
    {
        public const string TableName = "SysLink";
        public const string TableKey = "LinkID";
        public const string TableOrderBy = "LinkType ASC,LinkSort ASC,LinkID ASC";
        /// <summary>
        /// The trailing comma lets this prefix join TableColumnsAdd. LinkAboutID and LinkLanguage
        /// are written only on insert.
        /// </summary>
        public const string TableColumnsConst = "LinkAboutID,LinkLanguage,";
        public const string TableColumnsAdd = "LinkTopID,LinkText,LinkShort,LinkType,LinkHref,LinkTarget,LinkImage,LinkRemark,LinkOpen";
        public const string TableColumnsUpdate = "LinkTopID,LinkText,LinkShort,LinkType,LinkHref,LinkTarget,LinkImage,LinkRemark";
        public const string TableColumns = "LinkID,LinkTopID,LinkText,LinkShort,LinkType,LinkHref,LinkTarget,LinkImage,LinkRemark,LinkOpen,LinkSort";

        public static bool Save(ModelSysLink model)
        {
            return DBAccess.Save<ModelSysLink>(model, TableName, TableKey, TableColumnsConst + TableColumnsAdd, TableColumnsUpdate);
        }

        public static bool Copy(int id)
        {
            // Duplicates row id through DBAccess.Copy, using the insert column list so the copy
            // carries the same fixed columns. "LinkText" is passed as the column argument.
            return DBAccess.Copy<ModelSysLink>(TableName, TableKey, TableColumnsConst + TableColumnsAdd, id, "LinkText");
        }

        public static bool UpdateOpen(string ids, bool val)
        {
            return DBAccess.UpdateOpen(TableName, TableKey, "LinkOpen", ids, val);
        }

        public static bool UpdateSort(string ids, string sorts)
        {
            return DBAccess.UpdateSort(TableName, TableKey, "LinkSort", ids, sorts);
        }

        public static bool Delete(string ids)
        {
            return DBAccess.Delete(TableName, TableKey, ids);
        }

        public static ModelSysLink Entity(int id)
        {
            return DBAccess.Entity<ModelSysLink>(TableName, TableKey, TableColumns, id);
        }

        public static IList<ModelSysLink> List(string sqlWhere, string limit)
        {
            return DBAccess.List<ModelSysLink>(TableName, TableColumns, sqlWhere, TableOrderBy, limit);
        }

        public static IList<ModelSysLink> ListTree(string sqlWhere)
        {
            // The empty limit string and the explicit type, parent, sort and id order are what
            // ListTreeSort receives to build the hierarchy.
            return UtilsData.ListTreeSort<ModelSysLink>(DBAccess.List<ModelSysLink>(TableName, TableColumns, sqlWhere, "LinkType ASC,LinkTopID ASC,LinkSort ASC,LinkID ASC", ""), TableKey, "LinkTopID");
        }
    }
}
