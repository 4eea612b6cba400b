/*
 * Wraps DBAccess for the SysGather table. Every read goes through ModuleMenu.SqlLeftJoin, so each
 * row also carries its menu's fields. MenuID is written by Save but is not in TableColumns; reads
 * return it as ModuleMenu.MenuID aliased to MenuID. Save's list leaves out GatherOpen and
 * GatherSort, so those change only through UpdateOpen and UpdateSort. ToolsGatherInfo reuses
 * SqlLeftJoin, TableKey and TableColumnsJson to join its rows to SysGather.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 类说明：SysGather 数据存取对象(DAL = Data Access Layer)
    /// 创建时间：2012/7/22 21:22:58
    /// 注意事项：严禁sql注入
    /// </summary>
    public class SysGather
    {
        public const string TableName = "SysGather";
        public const string TableKey = "GatherID";
        public const string TableOrderBy = "GatherSort ASC,GatherID DESC";
        /// <summary>
        /// Ends with a comma so it can be prefixed to another column list. GatherID is qualified
        /// with SysGather because SysGatherInfo, which ToolsGatherInfo joins to it, has a GatherID
        /// column too.
        /// </summary>
        public const string TableColumnsJson = "SysGather.GatherID,GatherName,";
        public const string TableColumnsSave = "MenuID,GatherName,GatherHost,GatherUrl,GatherHtmlStart,GatherHtmlEnd,GatherHtmlRegex,GatherConfig";
        public const string TableColumns = "GatherID,GatherName,GatherHost,GatherUrl,GatherHtmlStart,GatherHtmlEnd,GatherHtmlRegex,GatherConfig,GatherSort,GatherOpen";

        /// <summary>
        /// Builds a join source that combines the given table with SysGather on the GatherID key;
        /// ToolsGatherInfo passes SysGatherInfo here.
        /// </summary>
        public static string SqlLeftJoin(string tableName)
        {
            return DBAccess.SqlLeftJoin(tableName, TableName, TableKey);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：添加数据
        /// </summary>
        public static bool Save(ModelToolsGather model)
        {
            // The same column list is passed for both column arguments, MenuID included.
            return DBAccess.Save(model, TableName, TableKey,
                                TableColumnsSave, TableColumnsSave);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：copy
        /// </summary>
        public static bool Copy(int id)
        {
            return DBAccess.Copy<ModelToolsGather>(TableName, TableKey,
                                     TableColumnsSave, id, "GatherName");
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：批量修改open
        /// </summary>
        public static bool UpdateOpen(string ids, bool val)
        {
            return DBAccess.UpdateOpen(TableName, TableKey, "GatherOpen", ids, val);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：修改sort
        /// </summary>
        public static bool UpdateSort(string ids, string sorts)
        {
            return DBAccess.UpdateSort(TableName, TableKey, "GatherSort", ids, sorts);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：删除数据
        /// </summary>
        public static bool Delete(string ids)
        {
            return DBAccess.Delete(TableName, TableKey, ids);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：查询编号
        /// </summary>
        public static ModelToolsGather Entity(int id)
        {
            // MenuID is taken from ModuleMenu and aliased because TableColumns does not contain
            // it; the menu fields come before the gather columns.
            string strColumns = "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,"
                + TableColumns;

            return DBAccess.Entity<ModelToolsGather>(ModuleMenu.SqlLeftJoin(TableName), TableKey, strColumns, id);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：实体数据集
        /// </summary>
        public static IList<ModelToolsGather> List(string sqlWhere, string limit)
        {
            // This joined column list repeats the one in Entity and ListPager, so a change must be
            // made in all three places.
            string strColumns = "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,"
                + TableColumns;

            return DBAccess.List<ModelToolsGather>(ModuleMenu.SqlLeftJoin(TableName),
                                   strColumns, sqlWhere, TableOrderBy, limit);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：分页查询数据，pager.Count属性存储总记录数
        /// </summary>
        /// <param name="sqlWhere">SQL Where 查询条件组合请使用：DAL.Common.SqlWhereXXX('type',X, 'order', 'key') key使用DBAccess.Pattern防止SQL注入</param>
        /// <param name="sqlOrderBy">调用SQL排序方法：DAL.Common.SqlOrderBy('field|排序', 'type') </param>
        public static IList<ModelToolsGather> ListPager(ModelConfigPager pager, string sqlWhere, string sqlOrderBy)
        {
            string strColumns = "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,"
                + TableColumns;

            // The caller's order string and the default TableOrderBy are both handed to
            // DBAccess.SqlOrderBy to build the final ordering.
            return DBAccess.ListPager<ModelToolsGather>(ModuleMenu.SqlLeftJoin(TableName), TableKey,
                                    strColumns, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), pager);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：总数
        /// </summary>
        /// <param name="sqlWhere">SQL Where 查询条件组合请使用：DAL.Common.SqlWhereXXX('type',X, 'order', 'key') key使用DBAccess.Pattern防止SQL注入</param>
        public static int Count(string sqlWhere)
        {
            // Counts on SysGather alone, without the ModuleMenu join that ListPager uses.
            return DBAccess.Count(TableName, TableKey, sqlWhere);
        }
    }
}
