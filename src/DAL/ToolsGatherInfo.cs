/*
 * Stores SysGatherInfo rows, each tied to a SysGather row by GatherID, and reads them joined to
 * SysGather. Reads put SysGather.TableColumnsJson in front of TableColumns, so each row also
 * carries GatherID and GatherName. List returns only the open rows of one gather, with no limit.
 * ListPager and Count filter by gather id alone. Writes go straight to SysGatherInfo.
 */
using System.Collections.Generic;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 类说明：ToolsGatherInfo 数据存取对象(DAL = Data Access Layer)
    /// 创建时间：2012/7/23 23:27:32
    /// 注意事项：严禁sql注入
    /// </summary>
    public class ToolsGatherInfo
    {
        /// <summary>
        /// The table name differs from the class name, and every query here uses this table name.
        /// </summary>
        public const string TableName = "SysGatherInfo";
        public const string TableKey = "GatherInfoID";
        public const string TableOrderBy = "GatherInfoSort ASC,GatherInfoID ASC";
        /// <summary>
        /// GatherID is saved because it is the join key to SysGather; sort and open are left to
        /// UpdateSort and UpdateOpen.
        /// </summary>
        public const string TableColumnsSave = "GatherID,GatherInfoColumn,GatherInfoName,GatherInfoHtmlRegex,GatherInfoValue,GatherInfoConfig";
        public const string TableColumns = "GatherInfoID,GatherInfoColumn,GatherInfoName,GatherInfoHtmlRegex,GatherInfoValue,GatherInfoConfig,GatherInfoSort,GatherInfoOpen";

        /// <summary>
        /// 公共ModelBase数据存取对象方法：添加数据
        /// </summary>
        public static bool Save(ModelToolsGatherInfo model)
        {
            return DBAccess.Save(model, TableName, TableKey,
                                TableColumnsSave, TableColumnsSave);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：copy
        /// </summary>
        public static bool Copy(int id)
        {
            return DBAccess.Copy<ModelToolsGatherInfo>(TableName, TableKey,
                                     TableColumnsSave, id, "GatherInfoName");
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：批量修改open
        /// </summary>
        public static bool UpdateOpen(string ids, bool val)
        {
            return DBAccess.UpdateOpen(TableName, TableKey, "GatherInfoOpen", ids, val);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：修改sort
        /// </summary>
        public static bool UpdateSort(string ids, string sorts)
        {
            return DBAccess.UpdateSort(TableName, TableKey, "GatherInfoSort", ids, sorts);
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
        public static ModelToolsGatherInfo Entity(int id)
        {
            // The result starts "SysGather.GatherID,GatherName,GatherInfoID,…"; the trailing comma
            // of TableColumnsJson joins the two lists.
            string strColumns = SysGather.TableColumnsJson + TableColumns;

            return DBAccess.Entity<ModelToolsGatherInfo>(SysGather.SqlLeftJoin(TableName), TableKey, strColumns, id);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：实体数据集
        /// </summary>
        public static IList<ModelToolsGatherInfo> List(int gatherid)
        {
            string strColumns = SysGather.TableColumnsJson + TableColumns;

            // The gather filter is qualified as SysGatherInfo.GatherID because both joined tables
            // have GatherID. Closed rows are dropped, and string.Empty is passed as the limit.
            return DBAccess.List<ModelToolsGatherInfo>(SysGather.SqlLeftJoin(TableName),
                                   strColumns, DBAccess.WhereBoolean("GatherInfoOpen", true) + DBAccess.WhereIntEquals(TableName + "." + SysGather.TableKey, gatherid), TableOrderBy, string.Empty);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：查询缓存页数据
        /// </summary>
        public static IList<ModelToolsGatherInfo> ListPager(ModelConfigPager pager, int gatherid, string sqlOrderBy)
        {
            string strColumns = SysGather.TableColumnsJson + TableColumns;

            // Unlike List, this includes closed rows and filters only by the gather id.
            return DBAccess.ListPager<ModelToolsGatherInfo>(SysGather.SqlLeftJoin(TableName), TableKey,
                                    strColumns, DBAccess.WhereIntEquals(TableName + "." + SysGather.TableKey, gatherid), DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), pager);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：查询指定总记录
        /// </summary>
        public static int Count(int gatherid)
        {
            // Counts without the join, using the same gather filter as ListPager; the qualified
            // SysGatherInfo.GatherID names this table's own column.
            return DBAccess.Count(TableName, TableKey, DBAccess.WhereIntEquals(TableName + "." + SysGather.TableKey, gatherid));
        }
    }
}
