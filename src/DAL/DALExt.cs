/*
 * Maps three content tables (system menus, articles, categories) onto the shared DBAccess helpers
 * by supplying table names, key columns, default sort orders and comma-separated column lists for
 * each operation. Each class is a set of static wrappers, so the constants are the only state they
 * share. ModuleCategory.SqlLeftJoin chains onto ModuleMenu.SqlLeftJoin, and ModuleArticle reads
 * through that chain, so an article row is returned together with its menu and category columns.
 * ModuleMenu also supplies fixed field-name and label lists for each module type, and
 * ModuleCategory can find or create a category by name when a record arrives without an id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;

namespace peldarel.start.DAL
{
    /// <summary>
    /// DAL逻辑处理 - 系统栏目ModuleMenu
    /// </summary>
    public class ModuleMenu
    {
        #region 数据库表结构

        public const string TableName = "ModuleMenu";
        public const string TableKey = "MenuID";
        /// <summary>
        /// Passed as the second argument to DBAccess.SqlOrderBy next to the caller's order string
        /// in List, so it is the table's own ordering: sort value first, then id as a tie-breaker.
        /// </summary>
        public const string TableOrderBy = "MenuSort ASC,MenuID ASC";

        /// <summary>
        /// Prefixed straight onto another column list by joined readers, which is why it ends with
        /// a comma; MenuID is qualified with its table because the joined tables carry their own
        /// MenuID column.
        /// </summary>
        public const string TableColumnsJson = "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,";

        /// <summary>
        /// Identical to TableColumnsUpdate; MenuSort and MenuOpen are in neither list, so Save
        /// never writes them and they change only through UpdateSort and UpdateOpen.
        /// </summary>
        public const string TableColumnsAdd = "MenuName,MenuShort,MenuImage,MenuImageAdv,MenuRemark,MenuHtml,MenuIsRss,MenuModuleName,MenuModuleShow,MenuModuleShowText,MenuModuleShowCategory,MenuModuleShowCategoryText,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch";

        public const string TableColumnsUpdate = "MenuName,MenuShort,MenuImage,MenuImageAdv,MenuRemark,MenuHtml,MenuIsRss,MenuModuleName,MenuModuleShow,MenuModuleShowText,MenuModuleShowCategory,MenuModuleShowCategoryText,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch";

        /// <summary>
        /// Narrower than TableColumnsInfo: list reads skip all the Meta columns, while
        /// single-record reads fetch them.
        /// </summary>
        public const string TableColumnsList = "MenuID,MenuName,MenuShort,MenuImage,MenuImageAdv,MenuHtml,MenuModuleName,MenuRemark,MenuSort,MenuOpen,MenuIsRss,MenuModuleShow,MenuModuleShowText,MenuModuleShowCategory,MenuModuleShowCategoryText";

        public const string TableColumnsInfo = "MenuID,MenuName,MenuShort,MenuImage,MenuImageAdv,MenuRemark,MenuHtml,MenuIsRss,MenuOpen,MenuModuleName,MenuModuleShow,MenuModuleShowText,MenuModuleShowCategory,MenuModuleShowCategoryText,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch";

        #endregion

        #region 类型方法

        /// <summary>
        /// Hands the caller's table together with this table and MenuID to DBAccess, producing the
        /// join text that ModuleCategory.SqlLeftJoin builds on.
        /// </summary>
        public static string SqlLeftJoin(string tableName)
        {
            return DAL.DBAccess.SqlLeftJoin(tableName, TableName, TableKey);
        }

        #endregion

        #region 新增, 修改

        public static bool Save(ModelModuleMenu model)
        {
            // Both the add and update column lists are passed; DBAccess decides from the model
            // which one applies.
            return DBAccess.Save<ModelModuleMenu>(model, TableName, TableKey, TableColumnsAdd, TableColumnsUpdate);
        }

        #endregion

        #region 复制

        public static bool Copy(int id)
        {
            // Copies only the TableColumnsUpdate columns, so the copy does not take over the
            // source's MenuSort or MenuOpen values; "MenuName" is passed through as given.
            return DBAccess.Copy<ModelModuleMenu>(TableName, TableKey, TableColumnsUpdate, id, "MenuName");
        }

        #endregion

        #region 修改多个: 排序, 开启状态

        public static bool UpdateSort(string ids, string sorts)
        {
            // Targets the MenuSort column; ids and sorts are passed unparsed, so their format is
            // whatever DBAccess.UpdateSort expects.
            return DBAccess.UpdateSort(TableName, TableKey, "MenuSort", ids, sorts);
        }

        public static bool UpdateOpen(string ids, bool val)
        {
            // Sets MenuOpen to val for the rows named in the ids string.
            return DBAccess.UpdateOpen(TableName, TableKey, "MenuOpen", ids, val);
        }

        #endregion

        #region 删除

        public static bool Delete(string ids)
        {
            return DBAccess.Delete(TableName, TableKey, ids);
        }

        #endregion

        #region 实体

        public static ModelModuleMenu Entity(int id)
        {
            // Reads one menu by MenuID using the full TableColumnsInfo list, including the Meta
            // fields that List leaves out.
            return DBAccess.Entity<ModelModuleMenu>(TableName, TableKey, TableColumnsInfo, id);
        }

        #endregion

        #region 列表, 排序

        public static IList<ModelModuleMenu> List(string sqlWhere, string sqlOrderBy, string limit)
        {
            // The caller's order and TableOrderBy are combined by DBAccess.SqlOrderBy; limit is
            // forwarded unchanged.
            return DBAccess.List<ModelModuleMenu>(TableName, TableColumnsList, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), limit);
        }

        #endregion

        #region 栏目列表

        /// <summary>
        /// Builds a new Hashtable on every call, holding a "ModuleColumn…" field list and a
        /// matching "ModuleText…" label list for each module. Each pair must stay position for
        /// position: in the Article pair, entry 0 is CategoryID in one list and 所属类别 in the other,
        /// and both lists have 10 entries. Every pair here has equal counts (Product has 40 and
        /// 40), so a column added to one list needs a label at the same place in the other.
        /// Hashtable.Add throws ArgumentException on a repeated key.
        /// </summary>
        public static Hashtable GetModuleColumns()
        {
            Hashtable ht = new Hashtable();
            ht.Add("ModuleColumnCategory", "CategoryTopID,CategoryName,CategoryShort,CategoryTColor,CategoryHot,CategoryImage,CategoryImageAdv,CategoryZip,CategoryFileIDS,CategoryNewsIDS,CategoryProductIDS,CategoryRemark,CategoryContent,CategoryMetaTitle,CategoryMetaKeywords,CategoryMetaDescription");
            ht.Add("ModuleTextCategory", "所属类别,类别名称,短名称,颜色,类别推荐位,类别上传图片,类别广告图片,类别附件下载,类别相关下载,类别相关新闻,类别相关产品,类别简短说明,类别详细内容,类别网页标题,类别网页关键词,类别网页说明");
            ht.Add("ModuleColumnArticle", "CategoryID,Title,Short,Hot,Image,Remark,Content,MetaTitle,MetaKeywords,MetaDescription");
            ht.Add("ModuleTextArticle", "所属类别,信息标题,短标题,推荐位置,上传图片,简短说明,详细内容,网页标题,网页关键词,网页说明");
            ht.Add("ModuleColumnFile", "CategoryID,CategoryIDS,Title,Short,TColor,Tag,Author,Source,Name,Size,Url,Preview,Image,Images,Date,DateUpdate,Total,TotalDownload,Hot,FileIDS,NewsIDS,ProductIDS,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Attr1,Attr2,Attr3,Attr4,Attr5");
            ht.Add("ModuleTextFile", "所属类别,多选类别,信息标题,短标题,颜色,标签,作者,来源,文件名称,文件大小,下载地址,预览地址,封面图片,细节图片,发布时间,更新时间,浏览次数,下载次数,推荐位置,相关下载,相关新闻,相关产品,简短说明,详细内容,网页标题,网页关键词,网页说明,属性一,属性二,属性三,属性四,属性五");
            ht.Add("ModuleColumnNews", "CategoryID,CategoryIDS,Title,Short,TColor,Tag,Author,Source,Image,Images,Date,DateUpdate,Total,Hot,Zip,FileIDS,NewsIDS,ProductIDS,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Attr1,Attr2,Attr3,Attr4,Attr5");
            ht.Add("ModuleTextNews", "所属类别,多选类别,信息标题,短标题,颜色,标签,作者,来源,封面图片,细节图片,发布时间,更新时间,浏览次数,推荐位置,附件下载,相关下载,相关新闻,相关产品,简短说明,详细内容,网页标题,网页关键词,网页说明,属性一,属性二,属性三,属性四,属性五");
            ht.Add("ModuleColumnProduct", "CategoryID,BrandID,CategoryIDS,Title,Short,TColor,Tag,Item,Price,PriceOld,Author,Source,Weight,Volume,Stock,Units,Size,Color,ColorImages,PriceArea,Date,DateUpdate,Total,Hot,Zip,FileIDS,NewsIDS,ProductIDS,Image,Images,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Attr1,Attr2,Attr3,Attr4,Attr5");
            ht.Add("ModuleTextProduct", "所属类别,所属品牌,多选类别,产品名称,短名称,颜色,标签,编号,现价,原价,生产厂家,生产场地,重量,体积,库存,计算单位,产品尺码,产品颜色,颜色图片,价格区间,发布时间,更新时间,浏览次数,推荐位置,附件下载,相关下载,相关新闻,相关产品,封面图片,细节图片,简短说明,详细内容,网页标题,网页关键词,网页说明,属性一,属性二,属性三,属性四,属性五");
            ht.Add("ModuleColumnMsg", "MsgProduct,MsgTitle,MsgContent,MsgDate,MsgAnswer,MsgAnswerDate,MsgUserName,MsgCompany,MsgTel,MsgEmail,MsgMode");
            ht.Add("ModuleTextMsg", "留言产品,留言标题,留言内容,留言时间,回复内容,回复时间,联系人,公司名称,联系电话,电子邮箱,其它方式");
            ht.Add("ModuleColumnHr", "HrTitle,HrWork,HrAddress,HrNumber,HrStartDate,HrEndDate,HrDes,HrAsk,HrName,HrTel,HrEmail");
            ht.Add("ModuleTextHr", "招聘标题,工作岗位,工作地点,招聘人数,发布时间,到期时间,岗位描述,招聘要求,联系人,联系电话,电子邮箱");
            ht.Add("ModuleColumnHrBio", "HrTitle,BioName,BioSex,BioBirthday,BioEducation,BioProfessional,BioWorkYear,BioWorkRemark,BioTel,BioEmail,BioDate");
            ht.Add("ModuleTextHrBio", "应聘岗位,姓名,性别,出生年月,学历,专业,工作经验,自我描述,电话,邮箱,投递时间");
            return ht;
        }

        /// <summary>
        /// "category" and "hrbio" select the category display setting; every other value, including
        /// null, falls to default and returns MenuModuleShow. A null model_menu throws on member
        /// access.
        /// </summary>
        public static string GetModuleColumnsValue(string type, ModelModuleMenu model_menu)
        {
            switch (type)
            {
                case "category":
                case "hrbio":
                    return model_menu.MenuModuleShowCategory;
                default:
                    return model_menu.MenuModuleShow;
            }
        }

        #endregion
    }

    /// <summary>
    /// DAL逻辑处理 - 文章ModuleArticle
    /// </summary>
    public class ModuleArticle
    {
        #region 数据库表结构

        public const string TableName = "ModuleArticle";
        public const string TableKey = "ID";
        public const string TableOrderBy = "ID ASC";

        /// <summary>
        /// Ends with a comma so it can be prefixed to TableColumnsAdd. Because it is left out of
        /// TableColumnsUpdate, AboutID and Language are written only on insert or copy.
        /// </summary>
        public const string TableColumnsConst = "AboutID,Language,";
        public const string TableColumnsAdd = "MenuID,CategoryID,UserID,Title,Short,Image,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Hot";
        /// <summary>
        /// Omits MenuID and UserID, so an update cannot move an article to another menu or owner.
        /// Open is in neither write list and is set only by UpdateOpen.
        /// </summary>
        public const string TableColumnsUpdate = "CategoryID,Title,Short,Image,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Hot";
        public const string TableColumns = "ID,Title,Short,Image,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Open,Hot";

        #endregion

        #region 新增, 修改

        public static bool Save(ModelModuleArticle model)
        {
            // Inserts use TableColumnsConst + TableColumnsAdd, while updates use the shorter
            // TableColumnsUpdate.
            return DBAccess.Save<ModelModuleArticle>(model, TableName, TableKey, TableColumnsConst + TableColumnsAdd, TableColumnsUpdate);
        }

        #endregion

        #region 复制

        public static bool Copy(int id)
        {
            // Copies the insert column set, including MenuID, UserID, AboutID and Language, so the
            // duplicate stays in the same menu and language as its source.
            return DBAccess.Copy<ModelModuleArticle>(TableName, TableKey, TableColumnsConst + TableColumnsAdd, id, "Title");
        }

        #endregion

        #region 修改多个: 开启状态

        public static bool UpdateOpen(string ids, bool val)
        {
            return DBAccess.UpdateOpen(TableName, TableKey, "Open", ids, val);
        }

        #endregion

        #region 删除

        public static bool Delete(string ids, int menuid)
        {
            // Featured entries for these ids are removed only when the article delete reports
            // success, so a failed delete leaves its featured rows in place and returns false.
            if (!DAL.DBAccess.Delete(TableName, TableKey, ids)) return false;
            // The menu id and the same ids string scope the featured-entry removal to this module;
            // whatever ModuleHot.Delete returns, the method still returns true.
            ModuleHot.Delete(menuid, ids);
            return true;
        }

        #endregion

        #region 实体

        public static ModelModuleArticle Entity(int id)
        {
            // ModuleCategory.SqlLeftJoin joins the article to its menu and category, and
            // ModuleCategory.TableColumnsJson ends with a comma so TableColumns can follow it
            // directly.
            return DBAccess.Entity<ModelModuleArticle>(ModuleCategory.SqlLeftJoin(TableName), TableKey, ModuleCategory.TableColumnsJson + TableColumns, id);
        }

        public static ModelModuleArticle Entity(int menuid, string language)
        {
            // The filter is built by concatenating Common.WhereMenuID and Common.WhereLanguage for
            // the Language column. TableOrderBy (ID ASC) is passed with it, so when several
            // articles match, the row DBAccess picks is the one first in id order.
            return DBAccess.Entity<ModelModuleArticle>(ModuleCategory.SqlLeftJoin(TableName), ModuleCategory.TableColumnsJson + TableColumns, Common.WhereMenuID(TableName, menuid) + Common.WhereLanguage("Language", language), TableOrderBy);
        }

        #endregion

        #region 列表, 分页列表, 排序

        public static IList<ModelModuleArticle> List(string sqlWhere, string sqlOrderBy, string limit)
        {
            return DBAccess.List<ModelModuleArticle>(ModuleCategory.SqlLeftJoin(TableName), ModuleCategory.TableColumnsJson + TableColumns, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), limit);
        }

        public static IList<ModelModuleArticle> ListPager(ModelConfigPager pager, string sqlWhere, string sqlOrderBy)
        {
            // Takes both the joined source and the bare table name and key, which
            // DBAccess.ListPager uses together with the pager settings.
            return DBAccess.ListPager<ModelModuleArticle>(ModuleCategory.SqlLeftJoin(TableName), TableName, TableKey, ModuleCategory.TableColumnsJson + TableColumns, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), pager);
        }

        public static IList<ModelModuleArticle> ListHot(string sqlWhere, string sqlOrderBy, string limit, int hot)
        {
            // Joins through ModuleHot for the "article" type and the given hot value, which adds
            // its Sort column to the select. The default order is Sort ASC, ID ASC, so featured
            // placement comes first.
            return DBAccess.List<ModelModuleArticle>(ModuleHot.SqlLeftJoin(TableName, TableKey, "article", hot), ModuleCategory.TableColumnsJson + "Sort," + TableColumns, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, "Sort ASC,ID ASC"), limit);
        }

        public static IList<ModelModuleArticle> ListPagerHot(ModelConfigPager pager, string sqlWhere, string sqlOrderBy, int hot)
        {
            // Paged form of ListHot with the same join, columns and default order; paging state
            // comes from pager.
            return DBAccess.ListPager<ModelModuleArticle>(ModuleHot.SqlLeftJoin(TableName, TableKey, "article", hot), TableName, TableKey, ModuleCategory.TableColumnsJson + "Sort," + TableColumns, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, "Sort ASC,ID ASC"), pager);
        }

        #endregion

        #region 统计

        public static int Count(string sqlWhere)
        {
            // Counts over the same menu and category join used by List, so a sqlWhere that filters
            // on menu or category columns works here too.
            return DBAccess.Count(ModuleCategory.SqlLeftJoin(TableName), TableKey, sqlWhere);
        }

        #endregion
    }

    /// <summary>
    /// DAL逻辑处理 - 分类ModuleCategory
    /// </summary>
    public class ModuleCategory
    {
        #region 数据库表结构

        public const string TableName = "ModuleCategory";
        public const string TableKey = "CategoryID";
        public const string TableOrderBy = "CategorySort ASC,CategoryID ASC";

        /// <summary>
        /// Qualifies both MenuID and CategoryID because a joining table such as ModuleArticle also
        /// has those columns. The trailing comma lets the caller's own columns follow.
        /// </summary>
        public const string TableColumnsJson = "ModuleMenu.MenuID as MenuID,MenuName,MenuShort,MenuHtml,MenuModuleName,MenuImage,MenuImageAdv,MenuMetaTitle,MenuMetaTitleList,MenuMetaTitleInfo,MenuMetaTitleSearch,MenuMetaKeywords,MenuMetaKeywordsList,MenuMetaKeywordsInfo,MenuMetaKeywordsSearch,MenuMetaDescription,MenuMetaDescriptionList,MenuMetaDescriptionInfo,MenuMetaDescriptionSearch,ModuleCategory.CategoryID as CategoryID,CategoryName,";
        public const string TableColumnsConst = "CategoryAboutID,CategoryLanguage,";
        /// <summary>
        /// CategorySort appears only in the insert list: Save sets it once when the row is added,
        /// and later changes go through UpdateSort.
        /// </summary>
        public const string TableColumnsAdd = "MenuID,CategoryFileIDS,CategoryNewsIDS,CategoryProductIDS,CategoryZip,CategoryTopID,CategoryName,CategoryShort,CategoryTColor,CategoryImage,CategoryImageAdv,CategoryRemark,CategoryContent,CategoryHot,CategoryMetaTitle,CategoryMetaKeywords,CategoryMetaDescription,CategorySort";
        public const string TableColumnsUpdate = "CategoryFileIDS,CategoryNewsIDS,CategoryProductIDS,CategoryZip,CategoryTopID,CategoryName,CategoryShort,CategoryTColor,CategoryImage,CategoryImageAdv,CategoryRemark,CategoryContent,CategoryHot,CategoryMetaTitle,CategoryMetaKeywords,CategoryMetaDescription";
        public const string TableColumnsList = "CategoryID,CategoryTopID,CategoryName,CategoryShort,CategoryTColor,CategoryImage,CategoryImageAdv,CategoryZip,CategoryRemark,CategoryHot,CategoryOpen,CategorySort";
        public const string TableColumnsInfo = "CategoryFileIDS,CategoryNewsIDS,CategoryProductIDS,CategoryZip,CategoryID,CategoryTopID,CategoryName,CategoryShort,CategoryTColor,CategoryImage,CategoryImageAdv,CategoryRemark,CategoryHot,CategoryContent,CategoryMetaTitle,CategoryMetaKeywords,CategoryMetaDescription";

        #endregion

        #region 类型方法

        /// <summary>
        /// Nests two joins: the caller's table is joined to ModuleMenu first, then that result is
        /// joined to ModuleCategory on CategoryID.
        /// </summary>
        public static string SqlLeftJoin(string tableName)
        {
            return DBAccess.SqlLeftJoin(ModuleMenu.SqlLeftJoin(tableName), tableName, TableName, TableKey);
        }

        #endregion

        #region 新增, 修改

        public static bool Save(ModelModuleCategory model)
        {
            return DBAccess.Save<ModelModuleCategory>(model, TableName, TableKey, TableColumnsConst + TableColumnsAdd, TableColumnsUpdate);
        }

        #endregion

        #region 复制

        public static bool Copy(int id)
        {
            // Copies the insert columns, so MenuID, CategorySort, CategoryAboutID and
            // CategoryLanguage carry over to the duplicate.
            return DBAccess.Copy<ModelModuleCategory>(TableName, TableKey, TableColumnsConst + TableColumnsAdd, id, "CategoryName");
        }

        #endregion

        #region 修改多个: 开启状态, 排序

        public static bool UpdateOpen(string ids, bool val)
        {
            return DBAccess.UpdateOpen(TableName, TableKey, "CategoryOpen", ids, val);
        }

        public static bool UpdateSort(string ids, string sorts)
        {
            return DBAccess.UpdateSort(TableName, TableKey, "CategorySort", ids, sorts);
        }

        #endregion

        #region 删除

        public static bool Delete(string ids)
        {
            return DBAccess.Delete(TableName, TableKey, ids);
        }

        #endregion

        #region 扩展方法

        public static int CategoryID(ModelModuleCategory model, int menuid)
        {
            // A non-zero CategoryID, an empty name or a menuid of 0 or less returns
            // model.CategoryID unchanged. Example: CategoryID 0, name "A" and menuid 5 goes on to
            // look up "A" in menu 5.
            if (model.CategoryID == 0 && model.CategoryName != string.Empty && menuid > 0)
            {
                OleDbParameter[] objParams = new OleDbParameter[]
                {
                    new OleDbParameter("@MenuID", OleDbType.Integer),
                    new OleDbParameter("@CategoryName", OleDbType.VarChar,50),
                    new OleDbParameter("@CategoryLanguage", OleDbType.VarChar,10)
                };
                objParams[0].Value = menuid; objParams[1].Value = model.CategoryName; objParams[2].Value = model.CategoryLanguage;
                // The match is on MenuID, CategoryName and the record's category language, so a
                // same-named category in another language is not reused.
                int catid = DAL.DBAccess.ScalarInt("select CategoryID from ModuleCategory WHERE MenuID=@MenuID and CategoryName=@CategoryName and CategoryLanguage=@CategoryLanguage", objParams);
                // A lookup result of 0 means no matching category, so a new one is created. Its
                // language comes from MyLanguages.AdminGet(), not from model.CategoryLanguage, and
                // its top id is copied from the model.
                if (catid == 0)
                {
                    ModelModuleCategory category = new ModelModuleCategory();
                    category.MenuID = menuid;
                    category.CategoryTopID = model.CategoryTopID;
                    category.CategoryName = model.CategoryName;
                    category.CategoryLanguage = MyLanguages.AdminGet();
                    // TableColumnsConst puts CategoryAboutID and CategoryLanguage in the insert too.
                    DBAccess.Add<ModelModuleCategory>(category, TableName, TableColumnsConst + TableColumnsAdd);
                    // The new row's id is read back through DBAccess.Identity on this table's key
                    // and returned to the caller.
                    return DBAccess.Identity(TableName, TableKey, "");
                }
                else return catid;
            }
            else return model.CategoryID;
        }

        #endregion

        #region 实体

        public static ModelModuleCategory Entity(int id)
        {
            // Reads one category with its menu columns and the full TableColumnsInfo list.
            return DBAccess.Entity<ModelModuleCategory>(ModuleMenu.SqlLeftJoin(TableName), TableKey, ModuleMenu.TableColumnsJson + TableColumnsInfo, id);
        }

        public static ModelModuleCategory EntityPrev(int id, string sqlWhere)
        {
            // Steps from id to the adjacent category on the key column, applying sqlWhere;
            // EntityNext mirrors this in the other direction.
            return DBAccess.EntityPrev<ModelModuleCategory>(ModuleMenu.SqlLeftJoin(TableName), TableKey, ModuleMenu.TableColumnsJson + TableColumnsInfo, id, sqlWhere);
        }

        public static ModelModuleCategory EntityNext(int id, string sqlWhere)
        {
            return DBAccess.EntityNext<ModelModuleCategory>(ModuleMenu.SqlLeftJoin(TableName), TableKey, ModuleMenu.TableColumnsJson + TableColumnsInfo, id, sqlWhere);
        }

        #endregion

        #region 列表, 树列表, 排序

        public static IList<ModelModuleCategory> List(string sqlWhere, string sqlOrderBy, string limit)
        {
            return DBAccess.List<ModelModuleCategory>(ModuleMenu.SqlLeftJoin(TableName), ModuleMenu.TableColumnsJson + TableColumnsList, sqlWhere, DBAccess.SqlOrderBy(sqlOrderBy, TableOrderBy), limit);
        }

        public static IList<ModelModuleCategory> ListTree(string sqlWhere)
        {
            // Reads every matching row with no limit, ordered by parent, then sort, then id.
            // UtilsData.ListTreeSort then arranges them into tree order using CategoryID as the
            // key and CategoryTopID as the parent link.
            return UtilsData.ListTreeSort<ModelModuleCategory>(DBAccess.List<ModelModuleCategory>(ModuleMenu.SqlLeftJoin(TableName), ModuleMenu.TableColumnsJson + TableColumnsList, sqlWhere, "CategoryTopID ASC,CategorySort ASC,CategoryID ASC", ""), ModuleCategory.TableKey, "CategoryTopID");
        }

        #endregion
    }
}
