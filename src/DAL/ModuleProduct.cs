/*
 * Reads and writes ModuleProduct rows through DBAccess, adding an Item duplicate check, record
 * copying, a counter update and hot-list reads. Detail reads and the unpaged List select
 * TableColumnsInfo, while ListPager and ListPagerHot select the narrower TableColumnsList. ListHot
 * and ListPagerHot take their source from ModuleHot.SqlLeftJoinProduct rather than
 * ModuleBrand.SqlLeftJoin and order by Sort. Delete clears matching ModuleHot entries after
 * removing the product rows.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Text;
using peldarel.start.DAL;
namespace peldarel.start.DAL
{
    /// <summary>
    /// Table access for products. Every read joins the brand table through ModuleBrand.SqlLeftJoin,
    /// so brand columns from ModuleBrand.TableColumnsJson come before this table's own columns in each
    /// select list.
    /// </summary>
    public class ModuleProduct
    {
        #region 内部变量

        //表名
        public const string TableName = "ModuleProduct";

        //主键名
        public const string TableKey = "ID";

        //默认排序
        public const string TableOrderBy = "ID DESC";

        //不可更改字段(增)
        public const string TableColumnsConst = "AboutID,Language,";

        //可更改字段(增)
        public const string TableColumnsAdd = "MenuID,UserID,Gather,FileIDS,NewsIDS,ProductIDS,Zip,CategoryID,BrandID,CategoryIDS,Title,Short,TColor,Tag,Item,Author,Source,Price,PriceOld,Weight,Volume,Stock,Units,Size,Date,DateUpdate,Total,Hot,Open,Image,Images,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Color,ColorImages,ColorImagesIndex,PriceArea,Attr1,Attr2,Attr3,Attr4,Attr5";

        //可更改字段(改)
        public const string TableColumnsUpdate = "FileIDS,NewsIDS,ProductIDS,Zip,CategoryID,BrandID,CategoryIDS,Title,Short,TColor,Tag,Item,Author,Source,Price,PriceOld,Weight,Volume,Stock,Units,Size,Date,DateUpdate,Total,Hot,Open,Image,Images,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Color,ColorImages,ColorImagesIndex,PriceArea,Attr1,Attr2,Attr3,Attr4,Attr5";

        //列表字段
        public const string TableColumnsList = "ID,Title,Short,TColor,Date,DateUpdate,Tag,Item,Author,Source,Price,PriceOld,Weight,Volume,Stock,Units,Size,Image,Images,ImagesIndex,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Open,Hot,Attr1,Attr2,Attr3,Attr4,Attr5";

        //详细字段
        public const string TableColumnsInfo = "FileIDS,NewsIDS,ProductIDS,Zip,CategoryIDS,ID,Title,Short,TColor,Tag,Item,Author,Source,Price,PriceOld,Weight,Volume,Stock,Units,Size,Date,DateUpdate,Total,Hot,Open,Image,Images,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Color,ColorImages,ColorImagesIndex,PriceArea,Attr1,Attr2,Attr3,Attr4,Attr5";

        //JSON字段
        public const string TableColumnsJson = "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName,ModuleProduct.ID AS ID,Title,Item,Image,Images,ImagesIndex,Price,PriceOld,PriceArea,Color,Size,Weight,";

        #endregion

        #region 业务方法

        //判断货号是否存在
        public static bool ExistsItem(ModelModuleProduct model)
        {
            // A null Item also enters this branch, since null is not equal to string.Empty, and is
            // then sent as an empty string; only an exact empty string returns false without a
            // query.
            if (model.Item != string.Empty)
            {
                StringBuilder strSql = new StringBuilder();
                // The ? markers are positional under OleDb, so the parameters below must stay in
                // the order Item, then Language.
                strSql.AppendFormat("SELECT COUNT(ID) FROM {0} WHERE Item=? AND [Language]=? ", TableName);
                // For an existing product its own row is excluded, so re-saving an unchanged Item
                // is not counted as a clash; ID 12 appends AND ID<>12. A new product with ID 0 is
                // checked against every row of that language.
                if (model.ID > 0)
                    strSql.AppendFormat("AND ID<>{0} ", model.ID);
                // Language comes from MyLanguages.AdminGet(), so the check is confined to that
                // language; DBAccess.ScalarBoolean turns the COUNT into the returned bool.
                return DBAccess.ScalarBoolean(strSql.ToString(), new OleDbParameter[] { new OleDbParameter("@Item", model.Item ?? string.Empty), new OleDbParameter("@Language", MyLanguages.AdminGet()) });
            }
            else
                return false;
        }

        //增加修改
        public static bool Save(ModelModuleProduct model)
        {
            // AboutID and Language lead the insert list through TableColumnsConst and its trailing
            // comma; they, like MenuID, UserID and Gather, are missing from TableColumnsUpdate.
            return DBAccess.Save(model, TableName, TableKey, TableColumnsConst + TableColumnsAdd, TableColumnsUpdate);
        }

        //复制当条记录-返回bool
        public static bool Copy(int id)
        {
            // "Title" is passed as the column for the copy to single out, and the copy carries the
            // same insert column list as Save.
            return DBAccess.Copy<ModelModuleProduct>(TableName, TableKey, TableColumnsConst + TableColumnsAdd, id, "Title");
        }

        //批量更改显示状态
        public static bool UpdateOpen(string ids, bool val)
        {
            // Open is the visibility column set to val for the rows in ids.
            return DBAccess.UpdateOpen(TableName, TableKey, "Open", ids, val);
        }

        //更改月访问次数
        public static bool UpdateTotal(int id)
        {
            // Takes a single id, unlike UpdateOpen and Delete, and names Total as the column to
            // update.
            return DBAccess.UpdateTotal(TableName, TableKey, "Total", id);
        }

        //删除
        public static bool Delete(string ids,int menuid)
        {
            // The hot-list entries for these ids under menuid are removed only after the product
            // rows are deleted. The method returns false when the delete reports failure.
            if (!DBAccess.Delete(TableName, TableKey, ids)) return false;
            // menuid only chooses which hot-list entries are cleared; it does not narrow the
            // product delete above.
            ModuleHot.Delete(menuid, ids);
            // The result of ModuleHot.Delete is not checked, so true reflects the product delete
            // alone.
            return true;
        }

        #endregion

        #region 获取实体

        //返回实体
        public static ModelModuleProduct Entity(int id)
        {
            // TableColumnsInfo carries FileIDS, NewsIDS, ProductIDS, Zip and CategoryIDS, which
            // TableColumnsList lacks.
            return DBAccess.Entity<ModelModuleProduct>(ModuleBrand.SqlLeftJoin(TableName), TableKey, ModuleBrand.TableColumnsJson + "" + TableColumnsInfo + "", id);
        }

        //上一篇实体
        public static ModelModuleProduct EntityPrev(int id, string sqlWhere)
        {
            return DBAccess.EntityPrev<ModelModuleProduct>(ModuleBrand.SqlLeftJoin(TableName), TableKey, ModuleBrand.TableColumnsJson + "" + TableColumnsInfo + "", id, sqlWhere);
        }

        //下一篇实体
        public static ModelModuleProduct EntityNext(int id, string sqlWhere)
        {
            return DBAccess.EntityNext<ModelModuleProduct>(ModuleBrand.SqlLeftJoin(TableName), TableKey, ModuleBrand.TableColumnsJson + "" + TableColumnsInfo + "", id, sqlWhere);
        }

        #endregion

        #region 获取列表

        //返回列表
        public static IList<ModelModuleProduct> List(string sqlWhere, string sqlOrderBy, string limit)
        {
            // This unpaged list selects the full TableColumnsInfo, unlike ListPager.
            return DBAccess.List<ModelModuleProduct>(ModuleBrand.SqlLeftJoin(TableName), ModuleBrand.TableColumnsJson + "" + TableColumnsInfo + "", sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), limit);
        }

        //返回列表-分页后
        public static IList<ModelModuleProduct> ListPager(ModelConfigPager pager, string sqlWhere, string sqlOrderBy)
        {
            // TableColumnsList adds ImagesIndex but drops the related-id columns, Total, Color,
            // ColorImages, ColorImagesIndex and PriceArea found in TableColumnsInfo.
            return DBAccess.ListPager<ModelModuleProduct>(ModuleBrand.SqlLeftJoin(TableName), TableName, TableKey, ModuleBrand.TableColumnsJson + "" + TableColumnsList + "", sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), pager);
        }

        //返回列表
        public static IList<ModelModuleProduct> ListHot(string sqlWhere, string sqlOrderBy, string limit, int hot)
        {
            // hot and the literal "product" go to ModuleHot.SqlLeftJoinProduct to build the
            // source; Sort is selected between the brand columns and TableColumnsInfo, and Sort
            // ASC,ID DESC stands in for TableOrderBy as the fallback order.
            return DBAccess.List<ModelModuleProduct>(ModuleHot.SqlLeftJoinProduct(TableName, TableKey, "product", hot), ModuleBrand.TableColumnsJson + "Sort," + TableColumnsInfo + "", sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, "Sort ASC,ID DESC"), limit);
        }

        //返回列表-分页后
        public static IList<ModelModuleProduct> ListPagerHot(ModelConfigPager pager, string sqlWhere, string sqlOrderBy, int hot)
        {
            // Same source and Sort ordering as ListHot, but selecting TableColumnsList and paging
            // by pager.
            return DBAccess.ListPager<ModelModuleProduct>(ModuleHot.SqlLeftJoinProduct(TableName, TableKey, "product", hot), TableName, TableKey, ModuleBrand.TableColumnsJson + "Sort," + TableColumnsList + "", sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, "Sort ASC,ID DESC"), pager);
        }

        //返回统计行数
        public static int Count(string sqlWhere)
        {
            // Counts over the brand join only; no count is offered over the ModuleHot source used
            // by the hot lists.
            return DBAccess.Count(ModuleBrand.SqlLeftJoin(TableName), TableKey, sqlWhere);
        }

        #endregion
    }
}
