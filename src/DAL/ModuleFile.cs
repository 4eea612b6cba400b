/*
 * Maps the ModuleFile table to ModelModuleFile objects by handing fixed table, key and column-list
 * strings to DBAccess, which runs the database work. Writes (Save, Copy, UpdateOpen, UpdateTotal,
 * Delete) name the bare table. Reads and Count go through ModuleCategory.SqlLeftJoin so each row
 * also carries menu and category fields. The featured variants go through ModuleHot.SqlLeftJoin
 * with the "file" tag and an extra Sort column. Delete also clears ModuleHot entries for the given
 * menu, and every member is static, so the class holds no state.
 */
using System;
using System.Collections.Generic;

namespace peldarel.start.DAL
{
    public class ModuleFile
    {

        public const string TableName = "ModuleFile";
        public const string TableKey = "ID";
        //排序字段含Date，不可随意调整
        public const string TableOrderBy = "Date DESC,ID DESC";
        /// <summary>
        /// Ends with a comma because it is only ever prefixed onto TableColumnsAdd:
        /// "AboutID,Language," + "MenuID,UserID,..." gives "AboutID,Language,MenuID,UserID,...".
        /// Without the comma, Language and MenuID would fuse into one column name.
        /// </summary>
        public const string TableColumnsConst = "AboutID,Language,";
        public const string TableColumnsAdd = "MenuID,UserID,Gather,FileIDS,NewsIDS,ProductIDS,CategoryID,CategoryIDS,Title,TColor,Short,Tag,Author,Source,Name,Size,Url,Preview,Total,TotalDownload,Date,DateUpdate,Image,Images,ImagesIndex,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Attr1,Attr2,Attr3,Attr4,Attr5,Hot";
        /// <summary>
        /// Equals TableColumnsAdd minus MenuID, UserID and Gather, and Save never prefixes it with
        /// TableColumnsConst, so AboutID and Language are absent from it too.
        /// </summary>
        public const string TableColumnsUpdate = "FileIDS,NewsIDS,ProductIDS,CategoryID,CategoryIDS,Title,TColor,Short,Tag,Author,Source,Name,Size,Url,Preview,Total,TotalDownload,Date,DateUpdate,Image,Images,ImagesIndex,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Attr1,Attr2,Attr3,Attr4,Attr5,Hot";
        /// <summary>
        /// Open is selected here but appears in neither write list; in this class it changes only
        /// through UpdateOpen. This set omits the relation id lists and the Meta fields that
        /// TableColumnsInfo has.
        /// </summary>
        public const string TableColumnsList = "ID,Title,TColor,Short,Tag,Author,Source,Name,Size,Url,Preview,Total,TotalDownload,Date,DateUpdate,Image,Images,ImagesIndex,Remark,Content,Open,Hot,Attr1,Attr2,Attr3,Attr4,Attr5";
        /// <summary>
        /// Used by the single-record reads and by ListHot; unlike TableColumnsList it leaves out
        /// Open.
        /// </summary>
        public const string TableColumnsInfo = "FileIDS,NewsIDS,ProductIDS,CategoryIDS,ID,Title,TColor,Short,Tag,Author,Source,Name,Size,Url,Preview,Total,TotalDownload,Date,DateUpdate,Image,Images,ImagesIndex,Remark,Content,Hot,MetaTitle,MetaKeywords,MetaDescription,Attr1,Attr2,Attr3,Attr4,Attr5";

        public static bool Save(ModelModuleFile model)
        {
            // Passes the combined Const+Add string and TableColumnsUpdate as the two column sets,
            // so a new model field reaches the table only if it is added to the matching
            // constants.
            return DBAccess.Save(model, TableName, TableKey, TableColumnsConst + TableColumnsAdd, TableColumnsUpdate);
        }

        public static bool Copy(int id)
        {
            // Reuses the same combined column string as Save and also names the Title column.
            return DBAccess.Copy<ModelModuleFile>(TableName, TableKey, TableColumnsConst + TableColumnsAdd, id, "Title");
        }

        public static bool UpdateOpen(string ids, bool val)
        {
            // ids is a string, so one call can cover several keys, and the flag is written to the
            // Open column.
            return DBAccess.UpdateOpen(TableName, TableKey, "Open", ids, val);
        }

        public static bool UpdateTotal(int id)
        {
            // The counter here is TotalDownload, not Total, although both columns exist;
            // ModuleNews passes Total for the same call.
            return DBAccess.UpdateTotal(TableName, TableKey, "TotalDownload", id);
        }

        public static bool Delete(string ids, int menuid)
        {            
            // Featured entries for the menu are removed only when the table delete succeeds; false
            // is returned when it does not.
            if (!DBAccess.Delete(TableName, TableKey, ids)) return false;
            // The result of ModuleHot.Delete is not checked, so true reflects only the table
            // delete.
            ModuleHot.Delete(menuid, ids);
            return true;
        }

        public static ModelModuleFile Entity(int id)
        {
            // MenuID and CategoryID are read from ModuleMenu and ModuleCategory and aliased back
            // to their plain names, followed by the menu text fields, CategoryName and
            // TableColumnsInfo.
            return DBAccess.Entity<ModelModuleFile>(ModuleCategory.SqlLeftJoin(TableName), TableKey, "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName," + TableColumnsInfo, id);
        }

        public static ModelModuleFile EntityPrev(int id, string sqlWhere)
        {            
            // Same join and column string as Entity plus sqlWhere; keep this string, Entity's and
            // EntityNext's identical so all three return the same fields.
            return DBAccess.EntityPrev<ModelModuleFile>(ModuleCategory.SqlLeftJoin(TableName), TableKey, "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName," + TableColumnsInfo, id, sqlWhere);
        }

        public static ModelModuleFile EntityNext(int id, string sqlWhere)
        {
            return DBAccess.EntityNext<ModelModuleFile>(ModuleCategory.SqlLeftJoin(TableName), TableKey, "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName," + TableColumnsInfo, id, sqlWhere);
        }

        public static IList<ModelModuleFile> List(string sqlWhere, string sqlOrderBy, string limit)
        {
            // Lists use the narrower TableColumnsList. The caller's order and TableOrderBy both go
            // to DBAccess.SqlOrderBy.
            return DBAccess.List<ModelModuleFile>(ModuleCategory.SqlLeftJoin(TableName), "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName," + TableColumnsList, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), limit);
        }      

        public static IList<ModelModuleFile> ListPager(ModelConfigPager pager, string sqlWhere, string sqlOrderBy)
        {
            // Receives both the joined source and the bare TableName along with the key, unlike
            // List, which gets only the join.
            return DBAccess.ListPager<ModelModuleFile>(ModuleCategory.SqlLeftJoin(TableName), TableName, TableKey, "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName," + TableColumnsList, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), pager);
        }

        public static IList<ModelModuleFile> ListHot(string sqlWhere, string sqlOrderBy, string limit, int hot)
        {
            // Joins through ModuleHot for the "file" kind and the given hot value, adds Sort, and
            // selects the wider TableColumnsInfo. The order string passed with the caller's is
            // "Sort ASC,Date DESC,ID DESC".
            return DBAccess.List<ModelModuleFile>(ModuleHot.SqlLeftJoin(TableName, TableKey, "file", hot), "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName,Sort," + TableColumnsInfo, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, "Sort ASC,Date DESC,ID DESC"), limit);
        }

        public static IList<ModelModuleFile> ListPagerHot(ModelConfigPager pager, string sqlWhere, string sqlOrderBy, int hot)
        {            
            // Same join and order as ListHot, but selects TableColumnsList, so paged featured rows
            // lack the fields only TableColumnsInfo has.
            return DBAccess.ListPager<ModelModuleFile>(ModuleHot.SqlLeftJoin(TableName, TableKey, "file", hot), TableName, TableKey, "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName,Sort," + TableColumnsList, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, "Sort ASC,Date DESC,ID DESC"), pager);
        }

        public static int Count(string sqlWhere)
        {
            // Counts over the same ModuleCategory join as List and ListPager, so a sqlWhere
            // written for them can be reused here.
            return DBAccess.Count(ModuleCategory.SqlLeftJoin(TableName), TableKey, sqlWhere);
        }
    }
}
