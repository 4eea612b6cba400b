/*
 * Reads and writes ModuleHrBio rows through DBAccess, with each read returning bio columns
 * together with fields of the ModuleHr row they belong to. Reads take
 * ModuleHr.TableJoin(TableName) as the source and put ModuleHr.TableColumnsJson in front of
 * TableColumns, so every row carries HrID and HrTitle from ModuleHr. Save, UpdateOpen and Delete
 * touch ModuleHrBio only.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using peldarel.start.DAL;
namespace peldarel.start.DAL
{
    public class ModuleHrBio
    {
        #region 内部变量

        //表名
        public const string TableName = "ModuleHrBio";

        //主键名
        public const string TableKey = "BioID";

        //默认排序
        public const string TableOrderBy = "BioID DESC";

        //可更改字段(增)
        public const string TableColumnsAdd = "HrID,BioName,BioSex,BioBirthday,BioEducation,BioProfessional,BioWorkYear,BioWorkRemark,BioTel,BioEmail,BioDate,BioOpen,BioHot";

        //可更改字段(改)
        public const string TableColumnsUpdate = "BioName,BioSex,BioBirthday,BioEducation,BioProfessional,BioWorkYear,BioWorkRemark,BioTel,BioEmail,BioDate,BioOpen,BioHot";

        //字段
        public const string TableColumns = "BioID,BioName,BioSex,BioBirthday,BioEducation,BioProfessional,BioWorkYear,BioWorkRemark,BioTel,BioEmail,BioDate,BioOpen,BioHot,BioSort";

        #endregion

        #region 业务方法

        //增加修改
        public static bool Save(ModelModuleHrBio model)
        {
            // There is no constant prefix here; HrID heads the insert list, tying a bio to its
            // ModuleHr row when inserted, and TableColumnsUpdate leaves HrID out.
            return DBAccess.Save(model, ModuleHrBio.TableName, ModuleHrBio.TableKey, TableColumnsAdd, TableColumnsUpdate);
        }

        //批量更改显示状态
        public static bool UpdateOpen(string ids, bool val)
        {
            // BioOpen is the flag column set to val for the rows in ids.
            return DBAccess.UpdateOpen(ModuleHrBio.TableName, ModuleHrBio.TableKey, "BioOpen", ids, val);
        }

        //删除
        public static bool Delete(string ids)
        {
            return DBAccess.Delete(ModuleHrBio.TableName, ModuleHrBio.TableKey, ids);
        }

        #endregion

        #region 获取实体

        //返回实体
        public static ModelModuleHrBio Entity(int id)
        {
            // The select list expands to ModuleHr.HrID as HrID,HrTitle,BioID,BioName,... with the
            // ModuleHr fields first.
            return DBAccess.Entity<ModelModuleHrBio>(ModuleHr.TableJoin(TableName), TableKey, ModuleHr.TableColumnsJson + "" + TableColumns + "", id);
        }

        //上一篇实体
        public static ModelModuleHrBio EntityPrev(int id, string sqlWhere)
        {
            // The caller's sqlWhere is passed on, so the previous record is sought under that
            // filter.
            return DBAccess.EntityPrev<ModelModuleHrBio>(ModuleHr.TableJoin(TableName), TableKey, ModuleHr.TableColumnsJson + "" + TableColumns + "", id, sqlWhere);
        }

        //下一篇实体
        public static ModelModuleHrBio EntityNext(int id, string sqlWhere)
        {
            // Same source, columns and filter handling as EntityPrev, asking DBAccess for the next
            // record instead.
            return DBAccess.EntityNext<ModelModuleHrBio>(ModuleHr.TableJoin(TableName), TableKey, ModuleHr.TableColumnsJson + "" + TableColumns + "", id, sqlWhere);
        }

        #endregion

        #region 获取列表

        //返回列表
        public static IList<ModelModuleHrBio> List(string sqlWhere, string sqlOrderBy, string limit)
        {
            // TableOrderBy (BioID DESC) goes to DBAccess.SqlOrderBy beside the caller's
            // sqlOrderBy; limit is passed through as a string.
            return DBAccess.List<ModelModuleHrBio>(ModuleHr.TableJoin(TableName), ModuleHr.TableColumnsJson + "" + TableColumns + "", sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), limit);
        }

        //返回列表-分页后
        public static IList<ModelModuleHrBio> ListPager(ModelConfigPager pager, string sqlWhere, string sqlOrderBy)
        {
            // Beyond List's arguments, the bare TableName and TableKey are passed next to the
            // joined source, along with pager.
            return DBAccess.ListPager<ModelModuleHrBio>(ModuleHr.TableJoin(TableName), TableName, TableKey, ModuleHr.TableColumnsJson + ""+TableColumns+"", sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), pager);
        }

        //返回统计行数
        public static int Count(string sqlWhere)
        {
            // Counts over the same ModuleHr join as the reads, keyed on BioID.
            return DBAccess.Count(ModuleHr.TableJoin(TableName), TableKey, sqlWhere);
        }

        #endregion
    }
}
