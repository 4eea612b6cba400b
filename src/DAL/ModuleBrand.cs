/*
 * Reads and writes ModuleBrand rows, which form a tree through BrandTopID and carry sort and open
 * flags. Save and Copy write TableColumnsConst followed by the add list. Entity and List read
 * TableColumns, which leaves out MenuID, BrandAboutID and BrandLanguage. SqlLeftJoin nests
 * ModuleCategory's join inside its own. ListTree loads rows in parent order and then has
 * UtilsData.ListTreeSort arrange them into parent-child order.
 */
using System.Collections.Generic;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 栏目数据操作类
    /// </summary>
    public class ModuleBrand
    {
        #region 属性
        /// <summary>
        /// 数据表名
        /// </summary>
        public const string TableName = "ModuleBrand";
        /// <summary>
        /// 数据表主键
        /// </summary>
        public const string TableKey = "BrandID";
        /// <summary>
        /// 数据表排序
        /// </summary>
        public const string TableOrderBy = "BrandSort ASC,BrandID ASC";
        /// <summary>
        /// 数据表字段(Json用)
        /// </summary>
        public const string TableColumnsJson = "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName,ModuleBrand.BrandID as BrandID,BrandName,";
        /// <summary>
        /// 数据表字段(固定)
        /// </summary>
        public const string TableColumnsConst = "BrandAboutID,BrandLanguage,";
        /// <summary>
        /// 数据表字段(添加)
        /// </summary>
        public const string TableColumnsAdd = "MenuID,BrandTopID,BrandName,BrandImage,BrandImageAdv,BrandRemark,BrandContent,BrandSort,BrandOpen";
        /// <summary>
        /// 数据表字段(修改)
        /// </summary>
        public const string TableColumnsUpdate = "BrandTopID,BrandName,BrandImage,BrandImageAdv,BrandRemark,BrandContent";
        /// <summary>
        /// 数据表字段(全部)
        /// </summary>
        public const string TableColumns = TableKey + ",BrandTopID,BrandName,BrandImage,BrandImageAdv,BrandRemark,BrandContent,BrandSort,BrandOpen";
        #endregion

        #region 连接表
        /// <summary>
        /// 连接表
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        public static string SqlLeftJoin(string tableName)
        {
            // The join is built in two stages. ModuleCategory.SqlLeftJoin wraps the caller's table
            // first. That result is then passed to DBAccess.SqlLeftJoin with the same table name
            // and ModuleBrand's name and BrandID key, so category and brand columns such as those
            // in TableColumnsJson can be selected together.
            return DBAccess.SqlLeftJoin(ModuleCategory.SqlLeftJoin(tableName), tableName, TableName, TableKey);
        }
        #endregion

        #region 添加 修改
        /// <summary>
        /// 添加 修改
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static bool Save(ModelModuleBrand model)
        {
            // TableColumnsConst ends in a comma, so the concatenation yields
            // "BrandAboutID,BrandLanguage,MenuID,BrandTopID,...". Those first three columns, plus
            // BrandSort and BrandOpen, are absent from TableColumnsUpdate.
            return DBAccess.Save<ModelModuleBrand>(model, TableName, TableKey, TableColumnsConst + TableColumnsAdd, TableColumnsUpdate);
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
            // Uses the same combined column list as Save, so a copy carries BrandAboutID,
            // BrandLanguage and MenuID. BrandName is passed separately as the column DBAccess.Copy
            // receives by name.
            return DBAccess.Copy<ModelModuleBrand>(TableName, TableKey, TableColumnsConst + TableColumnsAdd, id, "BrandName");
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
            // Writes the boolean to BrandOpen for every id in the comma-separated list.
            return DBAccess.UpdateOpen(TableName, TableKey, "BrandOpen", ids, val);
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
            // ids and sorts are forwarded as given, with BrandSort as the target column.
            // TableOrderBy sorts on this column first, so the values written here set the listing
            // order.
            return DBAccess.UpdateSort(TableName, TableKey, "BrandSort", ids, sorts);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除 记录和附属物理文件 多个用逗号分隔(1,2,3)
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
        public static ModelModuleBrand Entity(int id)
        {
            return DBAccess.Entity<ModelModuleBrand>(TableName, TableKey, TableColumns, id);
        }
        #endregion

        #region 列表 记录所有
        /// <summary>
        /// 列表 记录所有
        /// </summary>
        /// <param name="sqlWhere"></param>
        /// <param name="sqlOrderBy"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public static IList<ModelModuleBrand> List(string sqlWhere, string sqlOrderBy, string limit)
        {
            // DBAccess.SqlOrderBy receives the caller's order together with TableOrderBy,
            // "BrandSort ASC,BrandID ASC", as its second argument. limit is passed unchanged.
            return DBAccess.List<ModelModuleBrand>(TableName, TableColumns, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), limit);
        }
        #endregion

        #region 树型排序(父-子)
        /// <summary>
        /// 树型排序(父-子)
        /// </summary>
        /// <param name="sqlWhere">条件</param>
        /// <returns></returns>
        public static IList<ModelModuleBrand> ListTree(string sqlWhere)
        {
            // Rows are fetched with an empty limit and ordered by parent id, sort value and id, so
            // siblings are already in display order. ListTreeSort is then told that BrandID is the
            // key and BrandTopID the parent link.
            return UtilsData.ListTreeSort(DBAccess.List<ModelModuleBrand>(TableName, TableColumns, sqlWhere, "BrandTopID ASC,BrandSort ASC,BrandID ASC", ""), TableKey, "BrandTopID");
        }
        #endregion
    }
}
