using System.Collections.Generic;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 属性数据操作类
    /// </summary>
    public class SysCategory
    {
        #region 属性
        /// <summary>
        /// 数据表名
        /// </summary>
        public const string TableName = "SysCategory";
        /// <summary>
        /// 数据表主键
        /// </summary>
        public const string TableKey = "CategoryID";
        /// <summary>
        /// 数据表排序
        /// </summary>
        public const string TableOrderBy = "CategorySort ASC,CategoryID ASC";
        /// <summary>
        /// 数据表字段(添加)
        /// </summary>
        public const string TableColumnsAdd = "CategoryName,CategoryValue,CategoryType,CategorySort,CategoryOpen";
        /// <summary>
        /// 数据表字段(修改)
        /// </summary>
        public const string TableColumnsUpdate = "CategoryName,CategoryValue";
        /// <summary>
        /// 数据表字段(全部)
        /// </summary>
        public const string TableColumns = TableKey + "," + TableColumnsAdd;
        #endregion

        #region 添加 修改
        /// <summary>
        /// 添加 修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Save(ModelSysCategory model)
        {
            // Only name and value can change after insert; type, sort and open are set on insert
            // and then only through their own methods.
            return DBAccess.Save<ModelSysCategory>(model, TableName, TableKey, TableColumnsAdd, TableColumnsUpdate);
        }
        #endregion

        #region 复制
        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool Copy(int id)
        {
            // CategoryName is the column passed to DBAccess.Copy for the new row; the key is left
            // out of the copied columns so the copy gets a new id.
            return DBAccess.Copy<ModelSysCategory>(TableName, TableKey, TableColumnsAdd, id, "CategoryName");
        }
        #endregion

        #region 更新 首页 启用 否
        /// <summary>
        /// 更新 首页 启用 否
        /// </summary>
        /// <param name="ids">编号</param>
        /// <param name="val">是、否</param>
        /// <returns></returns>
        public static bool UpdateOpen(string ids, bool val)
        {
            // ids is a comma-separated list; all listed rows get the same CategoryOpen value.
            return DBAccess.UpdateOpen(TableName, TableKey, "CategoryOpen", ids, val);
        }
        #endregion

        #region 更新 排序
        /// <summary>
        /// 更新 排序
        /// </summary>
        /// <param name="ids">编号</param>
        /// <param name="sorts">排序号</param>
        /// <returns></returns>
        public static bool UpdateSort(string ids, string sorts)
        {
            // ids and sorts are parallel comma-separated lists, paired by position.
            return DBAccess.UpdateSort(TableName, TableKey, "CategorySort", ids, sorts);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 多个用逗号分隔(1,2,3)
        /// </summary>
        /// <param name="ids">编号</param>
        /// <returns></returns>
        public static bool Delete(string ids)
        {
            return DBAccess.Delete(TableName, TableKey, ids);
        }
        #endregion

        #region 实体
        /// <summary>
        /// 实体
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public static ModelSysCategory Entity(int id)
        {
            // Returns the key plus every insert column.
            return DBAccess.Entity<ModelSysCategory>(TableName, TableKey, TableColumns, id);
        }
        #endregion

        #region 列表 记录所有
        /// <summary>
        /// 列表 记录所有
        /// </summary>
        public static IList<ModelSysCategory> List(string sqlwhere)
        {
            // No limit is passed, so every matching row comes back, ordered by sort and then id.
            return DBAccess.List<ModelSysCategory>(TableName, TableColumns, sqlwhere, TableOrderBy, "");
        }
        #endregion
    }
}
