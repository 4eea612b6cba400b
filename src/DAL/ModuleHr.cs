/*
 * Holds the ModuleHr table's name, key, default order and column lists as constants and hands them
 * to DBAccess helpers for every operation. Writes act on ModuleHr alone, while each read uses
 * ModuleMenu.SqlLeftJoin(TableName) as its source and puts ModuleMenu.TableColumnsJson ahead of
 * TableColumns. TableJoin and TableColumnsJson are what another class reuses to read ModuleHr
 * fields beside its own.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using peldarel.start.DAL;
namespace peldarel.start.DAL
{
    /// <summary>
    /// TableColumnsJson qualifies HrID as ModuleHr.HrID because a joined table such as ModuleHrBio
    /// also has an HrID column, and its trailing comma lets a caller append its own column list
    /// directly.
    /// </summary>
    public class ModuleHr
    {
        #region 内部变量

        //表名
        public const string TableName = "ModuleHr";

        //主键名
        public const string TableKey = "HrID";

        //默认排序
        public const string TableOrderBy = "HrID DESC";

        //JSON字段
        public const string TableColumnsJson = "ModuleHr.HrID as HrID,HrTitle,";

        //不可更改字段(增)
        public const string TableColumnsConst = "HrAboutID,HrLanguage,";

        //可更改字段(增)
        public const string TableColumnsAdd = "MenuID,HrTitle,HrNumber,HrWork,HrAddress,HrStartDate,HrEndDate,HrDes,HrAsk,HrName,HrEmail,HrTel,HrHot,HrOpen";

        //可更改字段(改)
        public const string TableColumnsUpdate = "HrTitle,HrNumber,HrWork,HrAddress,HrStartDate,HrEndDate,HrDes,HrAsk,HrName,HrEmail,HrTel,HrHot,HrOpen";
        
        //字段
        public const string TableColumns = "HrID,HrTitle,HrNumber,HrWork,HrAddress,HrStartDate,HrEndDate,HrDes,HrAsk,HrName,HrEmail,HrTel,HrHot,HrOpen";

        #endregion

        #region SQLJOIN

        //SQLJOIN
        public static string TableJoin(string tableName)
        {
            // Passes the caller's table together with this table's name and key HrID, so the join
            // is built on HrID; ModuleHrBio builds its read source from this.
            return DBAccess.SqlLeftJoin(tableName, TableName, TableKey);
        }

        #endregion

        #region 业务方法

        //增加修改
        public static bool Save(ModelModuleHr model)
        {
            // The insert list is TableColumnsConst + TableColumnsAdd, which reads
            // HrAboutID,HrLanguage,MenuID,HrTitle,... because TableColumnsConst ends with a comma.
            // HrAboutID, HrLanguage and MenuID are absent from TableColumnsUpdate.
            return DBAccess.Save(model, ModuleHr.TableName, ModuleHr.TableKey, TableColumnsConst + TableColumnsAdd, TableColumnsUpdate);
        }

        //批量更改显示状态
        public static bool UpdateOpen(string ids, bool val)
        {
            // HrOpen is the flag column set to val for the rows named in ids.
            return DBAccess.UpdateOpen(ModuleHr.TableName, ModuleHr.TableKey, "HrOpen", ids, val);
        }

        //删除
        public static bool Delete(string ids)
        {
            return DBAccess.Delete(ModuleHr.TableName, ModuleHr.TableKey, ids);
        }

        #endregion

        #region 获取实体

        //返回实体
        public static ModelModuleHr Entity(int id)
        {
            // TableColumns follows ModuleMenu.TableColumnsJson directly; the empty strings around
            // it add nothing.
            return DBAccess.Entity<ModelModuleHr>(ModuleMenu.SqlLeftJoin(TableName), TableKey, ModuleMenu.TableColumnsJson + "" + TableColumns + "", id);
        }

        //上一篇实体
        public static ModelModuleHr EntityPrev(int id, string sqlWhere)
        {
            // sqlWhere is passed on, so the neighbouring record is sought under the caller's
            // filter.
            return DBAccess.EntityPrev<ModelModuleHr>(ModuleMenu.SqlLeftJoin(TableName), TableKey, ModuleMenu.TableColumnsJson + "" + TableColumns + "", id, sqlWhere);
        }

        //下一篇实体
        public static ModelModuleHr EntityNext(int id, string sqlWhere)
        {
            return DBAccess.EntityNext<ModelModuleHr>(ModuleMenu.SqlLeftJoin(TableName), TableKey, ModuleMenu.TableColumnsJson + "" + TableColumns + "", id, sqlWhere);
        }

        #endregion

        #region 获取列表

        //返回列表
        public static IList<ModelModuleHr> List(string sqlWhere, string sqlOrderBy, string limit)
        {
            // TableOrderBy (HrID DESC) is passed with the caller's sqlOrderBy to
            // DBAccess.SqlOrderBy.
            return DBAccess.List<ModelModuleHr>(ModuleMenu.SqlLeftJoin(TableName), ModuleMenu.TableColumnsJson + "" + TableColumns + "", sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), limit);
        }

        //返回列表-分页后
        public static IList<ModelModuleHr> ListPager(ModelConfigPager pager, string sqlWhere, string sqlOrderBy)
        {
            return DBAccess.ListPager<ModelModuleHr>(ModuleMenu.SqlLeftJoin(TableName), TableName, TableKey, ModuleMenu.TableColumnsJson + "" + TableColumns + "", sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), pager);
        }

        //返回统计行数
        public static int Count(string sqlWhere)
        {
            // Uses the same joined source as List and ListPager.
            return DBAccess.Count(ModuleMenu.SqlLeftJoin(TableName), TableKey, sqlWhere);
        }

        #endregion
    }
}
