/*
 * Writes and reads visitor message rows through DBAccess, with the table name, key, default order
 * and column lists held as constants. Save, UpdateOpen and Delete act on ModuleMessage alone, and
 * the read methods share one joined source and one select list. Unlike ModuleHr, no previous or
 * next record lookup is offered.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using peldarel.start.DAL;
namespace peldarel.start.DAL
{
    /// <summary>
    /// Table access for visitor messages. Every read joins the menu table, with menu columns from
    /// ModuleMenu.TableColumnsJson placed first.
    /// </summary>
    public class ModuleMessage
    {
        #region 内部变量

        //表名
        public const string TableName = "ModuleMessage";

        //主键名
        public const string TableKey = "MsgID";

        //默认排序
        public const string TableOrderBy = "MsgID DESC";

        //可更改字段(增)
        public const string TableColumnsAdd = "MenuID,UserID,MsgTopID,MsgProduct,MsgTitle,MsgContent,MsgDate,MsgAnswer,MsgAnswerDate,MsgUserName,MsgCompany,MsgTel,MsgEmail,MsgMode,MsgOpen";

        //可更改字段(改)
        public const string TableColumnsUpdate = "MsgProduct,MsgTitle,MsgContent,MsgDate,MsgAnswer,MsgAnswerDate,MsgUserName,MsgCompany,MsgTel,MsgEmail,MsgMode,MsgOpen";

        //字段
        public const string TableColumns = "MsgID,MsgTopID,MsgProduct,MsgTitle,MsgContent,MsgDate,MsgAnswer,MsgAnswerDate,MsgUserName,MsgCompany,MsgTel,MsgEmail,MsgMode,MsgOpen";

        #endregion

        #region 业务方法

        //增加修改
        public static bool Save(ModelModuleMessage model)
        {
            // MenuID, UserID and MsgTopID appear only in the insert list; TableColumnsUpdate omits
            // them.
            return DBAccess.Save(model, ModuleMessage.TableName, ModuleMessage.TableKey, TableColumnsAdd, TableColumnsUpdate);
        }

        //批量更改显示状态
        public static bool UpdateOpen(string ids, bool val)
        {
            // MsgOpen is the flag column set to val for the rows in ids.
            return DBAccess.UpdateOpen(ModuleMessage.TableName, ModuleMessage.TableKey, "MsgOpen", ids, val);
        }

        //删除
        public static bool Delete(string ids)
        {
            // ids is handed to DBAccess.Delete as one string together with the key column MsgID.
            return DBAccess.Delete(ModuleMessage.TableName, ModuleMessage.TableKey, ids);
        }

        #endregion

        #region 获取实体

        //返回实体
        public static ModelModuleMessage Entity(int id)
        {
            // MenuID and UserID are not in TableColumns, so this table's own select list does not
            // include them.
            return DBAccess.Entity<ModelModuleMessage>(ModuleMenu.SqlLeftJoin(TableName), TableKey, ModuleMenu.TableColumnsJson + "" + TableColumns + "", id);
        }

        #endregion

        #region 获取列表

        //返回列表
        public static IList<ModelModuleMessage> List(string sqlWhere, string sqlOrderBy, string limit)
        {
            // TableOrderBy (MsgID DESC) goes to DBAccess.SqlOrderBy beside the caller's
            // sqlOrderBy.
            return DBAccess.List<ModelModuleMessage>(ModuleMenu.SqlLeftJoin(TableName), ModuleMenu.TableColumnsJson + "" + TableColumns + "", sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), limit);
        }

        //返回列表-分页后
        public static IList<ModelModuleMessage> ListPager(ModelConfigPager pager, string sqlWhere, string sqlOrderBy)
        {
            // Besides the joined source, the bare TableName and TableKey are passed for paging.
            return DBAccess.ListPager<ModelModuleMessage>(ModuleMenu.SqlLeftJoin(TableName), TableName, TableKey, ModuleMenu.TableColumnsJson + "" + TableColumns + "", sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), pager);
        }

        //返回统计行数
        public static int Count(string sqlWhere)
        {
            // Counts over the same menu join used by Entity and the list methods.
            return DBAccess.Count(ModuleMenu.SqlLeftJoin(TableName), TableKey, sqlWhere);
        }

        #endregion
    }
}
