/*
 * Maps the ModuleNews table to ModelModuleNews objects through DBAccess, following the same
 * pattern as ModuleFile. Writes target the bare table, while reads and Count join menu and
 * category data through ModuleCategory.SqlLeftJoin. Featured variants join ModuleHot with the
 * "news" tag and sort by Sort first. The differences from ModuleFile are a Zip column, Meta fields
 * in the list set and a counter column named Total. All members are static.
 */
using System;
using System.Collections.Generic;

namespace peldarel.start.DAL
{
    public class ModuleNews
    {

        public const string TableName = "ModuleNews";
        public const string TableKey = "ID";
        //排序字段含Date，不可随意调整
        public const string TableOrderBy = "Date DESC,ID DESC";
        /// <summary>
        /// The trailing comma lets Save and Copy concatenate it directly: "AboutID,Language," +
        /// "MenuID,..." yields "AboutID,Language,MenuID,...".
        /// </summary>
        public const string TableColumnsConst = "AboutID,Language,";
        public const string TableColumnsAdd = "MenuID,UserID,Gather,FileIDS,NewsIDS,ProductIDS,Zip,CategoryID,CategoryIDS,Title,TColor,Short,Tag,Author,Source,Date,DateUpdate,Total,Image,Images,ImagesIndex,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Attr1,Attr2,Attr3,Attr4,Attr5,Hot";
        /// <summary>
        /// TableColumnsAdd without MenuID, UserID and Gather; Save also never adds AboutID and
        /// Language to this list.
        /// </summary>
        public const string TableColumnsUpdate = "FileIDS,NewsIDS,ProductIDS,Zip,CategoryID,CategoryIDS,Title,TColor,Short,Tag,Author,Source,Date,DateUpdate,Total,Image,Images,ImagesIndex,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Attr1,Attr2,Attr3,Attr4,Attr5,Hot";
        /// <summary>
        /// Unlike ModuleFile's list set, this one includes MetaTitle, MetaKeywords and
        /// MetaDescription. Open is selected but only UpdateOpen writes it here.
        /// </summary>
        public const string TableColumnsList = "ID,Title,Short,TColor,Tag,Author,Source,Date,DateUpdate,Total,Image,Images,ImagesIndex,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Open,Hot,Attr1,Attr2,Attr3,Attr4,Attr5";
        /// <summary>
        /// Read by Entity, EntityPrev, EntityNext and ListHot; it adds Zip and the relation id
        /// lists and omits Open.
        /// </summary>
        public const string TableColumnsInfo = "FileIDS,NewsIDS,ProductIDS,Zip,CategoryIDS,ID,Title,Short,TColor,Tag,Author,Source,Date,DateUpdate,Total,Image,Images,ImagesIndex,Remark,Content,Attr1,Attr2,Attr3,Attr4,Attr5,Hot,MetaTitle,MetaKeywords,MetaDescription";

        public static bool Save(ModelModuleNews model)
        {
            // A column must appear in the combined Const+Add string or in TableColumnsUpdate for
            // DBAccess to receive it.
            return DBAccess.Save(model, TableName, TableKey, TableColumnsConst + TableColumnsAdd, TableColumnsUpdate);
        }

        public static bool Copy(int id)
        {
            // Uses the same combined column string as Save, plus the Title column name.
            return DBAccess.Copy<ModelModuleNews>(TableName, TableKey, TableColumnsConst + TableColumnsAdd, id, "Title");
        }

        public static bool UpdateOpen(string ids, bool val)
        {
            return DBAccess.UpdateOpen(TableName, TableKey, "Open", ids, val);
        }

        public static bool UpdateTotal(int id)
        {
            // Increments target Total, the only counter column in this table.
            return DBAccess.UpdateTotal(TableName, TableKey, "Total", id);
        }

        public static bool Delete(string ids, int menuid)
        {
             // Featured rows for the menu are removed only after the table delete succeeds; the
             // method returns false when it does not.
             if (!DBAccess.Delete(TableName, TableKey, ids)) return false;
             // The ModuleHot.Delete result is ignored, so true reports only the table delete.
             ModuleHot.Delete(menuid, ids);
             return true;
        }

        public static ModelModuleNews Entity(int id)
        {
            // Plain MenuID and CategoryID names come from aliasing ModuleMenu.MenuID and
            // ModuleCategory.CategoryID, followed by the menu fields, CategoryName and
            // TableColumnsInfo.
            return DBAccess.Entity<ModelModuleNews>(ModuleCategory.SqlLeftJoin(TableName), TableKey, "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName," + TableColumnsInfo, id);
        }

        public static ModelModuleNews EntityPrev(int id, string sqlWhere)
        {
            // Same join and columns as Entity with an extra sqlWhere; keep this string in step
            // with Entity and EntityNext.
            return DBAccess.EntityPrev<ModelModuleNews>(ModuleCategory.SqlLeftJoin(TableName), TableKey, "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName," + TableColumnsInfo, id, sqlWhere);
        }

        public static ModelModuleNews EntityNext(int id, string sqlWhere)
        {
            return DBAccess.EntityNext<ModelModuleNews>(ModuleCategory.SqlLeftJoin(TableName), TableKey, "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName," + TableColumnsInfo, id, sqlWhere);
        }

        public static IList<ModelModuleNews> List(string sqlWhere, string sqlOrderBy, string limit)
        {
            // TableOrderBy is passed to DBAccess.SqlOrderBy together with the caller's order.
            return DBAccess.List<ModelModuleNews>(ModuleCategory.SqlLeftJoin(TableName), "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName," + TableColumnsList, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), limit);
        }      

        public static IList<ModelModuleNews> ListPager(ModelConfigPager pager, string sqlWhere, string sqlOrderBy)
        {
            return DBAccess.ListPager<ModelModuleNews>(ModuleCategory.SqlLeftJoin(TableName), TableName, TableKey, "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName," + TableColumnsList, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), pager);
        }

        /// <summary>
        /// ModuleHot is joined for the "news" kind and given hot, and Sort comes first in the order
        /// string. It selects TableColumnsInfo, whereas ListPagerHot selects TableColumnsList.
        /// </summary>
        public static IList<ModelModuleNews> ListHot(string sqlWhere, string sqlOrderBy, string limit, int hot)
        {
            return DBAccess.List<ModelModuleNews>(ModuleHot.SqlLeftJoin(TableName, TableKey, "news", hot), "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName,Sort," + TableColumnsInfo, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, "Sort ASC,Date DESC,ID DESC"), limit);
        }

        public static IList<ModelModuleNews> ListPagerHot(ModelConfigPager pager, string sqlWhere, string sqlOrderBy, int hot)
        {
            // Gets the ModuleHot join and the bare TableName, matching the argument layout of
            // ListPager.
            return DBAccess.ListPager<ModelModuleNews>(ModuleHot.SqlLeftJoin(TableName, TableKey, "news", hot), TableName, TableKey, "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName,Sort," + TableColumnsList, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, "Sort ASC,Date DESC,ID DESC"), pager);
        }

        public static int Count(string sqlWhere)
        {
            // Uses the same ModuleCategory join as List and ListPager, so their sqlWhere strings
            // work here.
            return DBAccess.Count(ModuleCategory.SqlLeftJoin(TableName), TableKey, sqlWhere);
        }
    }
}
