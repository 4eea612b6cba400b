/*
 * Keeps the language versions of the site's content tables in step inside an OLE DB database.
 * Count gets one row count per configured language. DataCheck shows those counts as an HTML table,
 * and AddSync uses them to find, for each table, the language with the most rows. For each
 * language that has fewer rows, Sync copies the source language's newest rows and stores each
 * source row's key in the AboutID column. SysLink, Category, TopID or Module then repoint parent
 * and category references from source-language IDs to the new copies. DataCheck and AddSync both
 * get the language list from List, so they see the languages in the same order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;
namespace peldarel.start.DAL
{
    /// <summary>
    /// 版本切换
    /// </summary>
    public class SysLanguage
    {
        /// <summary>
        /// 统计每种语言版本的数据条数
        /// </summary>
        /// <param name="tableName">要统计的表名</param>
        /// <param name="tableKey">表主键</param>
        /// <param name="language">筛选字段</param>
        /// <param name="keys">版本KEY数组</param>
        /// <returns></returns>
        public static IList<int> Count(string tableName, string tableKey, string language, IList<ModelKey> keys)
        {
            StringBuilder sbSql = new StringBuilder();
            int i = 0;
            // Builds one SELECT COUNT per language, joined with Union All, so the result holds one
            // number per key in the order of keys. Callers pair counts with keys by position.
            // Union All keeps equal counts as separate rows, where Union would merge two languages
            // that both had 8 rows into one row.
            foreach (ModelKey key in keys)
            {
                if (i > 0)
                    sbSql.Append(" Union All ");
                sbSql.AppendFormat("SELECT COUNT({1}) FROM {0} WHERE 1=1 {2}", tableName, tableKey, DBAccess.WhereStringEquals(language, key.Key));
                i++;
            }
            // An empty keys list leaves the SQL text empty.
            return DBAccess.ListInt(sbSql.ToString());
        }


        /// <summary>
        /// Copies rows of oldLanguage into newLanguage within the same table. The inner SELECT
        /// takes the keys of oldLanguage's newest rows, highest key first, and puts the
        /// DBAccess.SqlLimit(limit) fragment before the key column. The outer SELECT inserts those
        /// rows in ascending key order. Each copy gets its source row's key in {prefix}AboutID,
        /// which the relinking methods use to map old IDs to new ones.
        /// </summary>
        public static bool Sync(string tableName, string tableKey, string tablePrefix, string tableColumns, string oldLanguage, string newLanguage, string limit)
        {

            // With an empty tablePrefix the two fixed columns are just [AboutID] and [Language].
            string sql = "INSERT INTO {0}([{1}AboutID],[{1}Language],{2}) SELECT {4},?,{2} FROM {0} WHERE {4} in (SELECT {3} {4} FROM {0} WHERE {1}Language=? ORDER BY {4} DESC) ORDER BY {4} ASC ";
            sql = string.Format(sql, tableName, tablePrefix, DBAccess.SqlReplaceKeys(tableColumns), DBAccess.SqlLimit(limit), tableKey);
            // OLE DB binds each ? by position, not by name. The first ? is the new language
            // written into the copies and the second is the old language in the inner filter, so
            // the array must keep this order.
            return DBAccess.ExecuteNonQuery(sql, new OleDbParameter[] { new OleDbParameter("@NewLanguage", newLanguage ?? string.Empty), new OleDbParameter("@OldLanguage", oldLanguage ?? string.Empty) });
        }

        /// <summary>
        /// After a copy, new links still hold the source-language parent's LinkID in LinkTopID.
        /// This self-join finds the link in the same language whose LinkAboutID equals that old ID
        /// and writes its LinkID instead. For example, parent 10 copied as 25 with LinkAboutID 10
        /// turns a child's LinkTopID 10 into 25. Rows with LinkTopID 0 are left unchanged.
        /// </summary>
        public static bool SysLink(string language)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("Update SysLink AS MC1,SysLink AS MC2 Set MC1.LinkTopID=MC2.LinkID Where ");
            sbSql.Append("MC1.LinkTopID >0 And MC1.LinkLanguage=? AND MC2.LinkLanguage=? ");
            sbSql.Append("AND MC1.LinkTopID=MC2.LinkAboutID ");
            // Both ? take the same language, one for each alias of the table.
            return DBAccess.ExecuteNonQuery(sbSql.ToString(), new OleDbParameter[] { new OleDbParameter("@Language", language ?? string.Empty), new OleDbParameter("@LinkLanguage", language ?? string.Empty) });
        }
        /// <summary>
        /// Does the same relinking as SysLink for ModuleCategory.CategoryTopID, using
        /// CategoryAboutID to find the copied parent.
        /// </summary>
        public static bool Category(string language)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("Update ModuleCategory AS MC1,ModuleCategory AS MC2  Set MC1.CategoryTopID=MC2.CategoryID Where ");
            sbSql.Append("MC1.CategoryTopID >0 And MC1.CategoryLanguage=? AND MC2.CategoryLanguage=? ");
            sbSql.Append("AND MC1.CategoryTopID=MC2.CategoryAboutID ");
            return DBAccess.ExecuteNonQuery(sbSql.ToString(), new OleDbParameter[] { new OleDbParameter("@Language", language ?? string.Empty), new OleDbParameter("@CategoryLanguage", language ?? string.Empty) });
        }
        public static bool TopID(string tableName, string tablePrefix, string tableKey, string language)
        {
            // Same re-linking as SysLink for a table whose rows point at a parent through
            // {prefix}TopID (vote options, sub-brands).
            string sql = string.Format("Update {0} AS MC1,{0} AS MC2 Set MC1.{1}TopID=MC2.{2} Where MC1.{1}TopID >0 And MC1.{1}Language=? AND MC2.{1}Language=? AND MC1.{1}TopID=MC2.{1}AboutID", tableName, tablePrefix, tableKey);
            return DBAccess.ExecuteNonQuery(sql, new OleDbParameter[] { new OleDbParameter("@Language", language ?? string.Empty), new OleDbParameter("@TopLanguage", language ?? string.Empty) });
        }
        /// <summary>
        /// Points a content row's CategoryID at the category copy in the same language: a row whose
        /// CategoryID equals a category's CategoryAboutID takes that category's CategoryID. The
        /// unqualified [Language] is the content table's column, because ModuleCategory calls its
        /// column CategoryLanguage. Matches exist only after categories have been copied.
        /// </summary>
        public static bool Module(string language, string tableName)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.AppendFormat("Update {0} AS MC1,ModuleCategory AS MC2  Set MC1.CategoryID=MC2.CategoryID Where ", tableName);
            sbSql.Append("MC1.CategoryID >0 And [Language]=? AND MC2.CategoryLanguage=? ");
            sbSql.Append("AND MC1.CategoryID=MC2.CategoryAboutID");
            return DBAccess.ExecuteNonQuery(sbSql.ToString(), new OleDbParameter[] { new OleDbParameter("@Language", language ?? string.Empty), new OleDbParameter("@CategoryLanguage", language ?? string.Empty) });
        }

        /// <summary>
        /// 数据状态检测，页面在线检测
        /// </summary>
        /// <returns></returns>
        public static string DataCheck()
        {
            string datatype = UtilsRequest.QueryString("datatype");
            IList<ModelKey> keys = SysLanguage.List("");
            // Each entry holds one count per language, in the order of keys.
            Dictionary<string, IList<int>> items = new Dictionary<string, IList<int>>();
            items.Add("链接导航", SysLanguage.Count("SysLink", "LinkID", "LinkLanguage", keys));
            items.Add("广告图片", SysLanguage.Count("SysAdv", "AdvID", "AdvLanguage", keys));
            items.Add("在线投票", SysLanguage.Count("SysVote", "VoteID", "VoteLanguage", keys));
            items.Add("所属品牌", SysLanguage.Count("ModuleBrand", "BrandID", "BrandLanguage", keys));
            items.Add("类别栏目", SysLanguage.Count("ModuleCategory", "CategoryID", "CategoryLanguage", keys));
            items.Add("单篇文章", SysLanguage.Count("ModuleArticle", "ID", "Language", keys));
            items.Add("文件下载", SysLanguage.Count("ModuleFile", "ID", "Language", keys));
            items.Add("新闻图片", SysLanguage.Count("ModuleNews", "ID", "Language", keys));
            items.Add("产品展示", SysLanguage.Count("ModuleProduct", "ID", "Language", keys));
            items.Add("人才招聘", SysLanguage.Count("ModuleHr", "HrID", "HrLanguage", keys));
            StringBuilder sb = new StringBuilder();
            sb.Append("<table>");
            sb.Append("<tr>");
            sb.Append("<th align='center' >数据表</th>");
            // Header cells show each language's display name (Value), in the same order as the
            // counts in every row.
            foreach (ModelKey key in keys)
                sb.AppendFormat("<th align='center' >{0}</th>", key.Value);
            sb.Append("<th></th>");
            sb.Append("</tr>");
            foreach (string t in items.Keys)
            {
                sb.Append("<tr>");
                sb.AppendFormat("<td width='100px' align='center'  >{0}</td>", t);
                foreach (int count in items[t])
                    sb.AppendFormat("<td width='120px' align='center'  >{0}</td>", count);
                // Fills the empty last column that matches the blank last header cell.
                sb.AppendFormat("<td>{0}</td>", "");
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }

        /// <summary>
        /// 版本同步添加触发Add
        /// </summary>
        public static void AddSync()
        {
            IList<ModelKey> keys = SysLanguage.List("");
            // With one language or none there is nothing to copy between versions.
            if (keys.Count > 1)
            {
                SysLanguage.AddSync(keys, "SysLink", "LinkID", "LinkTopID,LinkText,LinkShort,LinkType,LinkHref,LinkTarget,LinkImage,LinkRemark,LinkOpen", "Link");
                SysLanguage.AddSync(keys, "SysAdv", "AdvID", "AdvName,AdvHref,AdvTarget,AdvImage,AdvDate,AdvMonth,AdvRemark,AdvOpen", "Adv");
                SysLanguage.AddSync(keys, "SysVote", "VoteID", "VoteTopID,VoteName,VoteTotal,VoteSelected,VoteSort,VoteOpen", "Vote");
                SysLanguage.AddSync(keys, "ModuleBrand", "BrandID", "MenuID,BrandTopID,BrandName,BrandImage,BrandImageAdv,BrandRemark,BrandContent,BrandSort,BrandOpen", "Brand");
                // ModuleCategory is synced before the four content tables, because Module remaps
                // their CategoryID to category copies that must already exist.
                SysLanguage.AddSync(keys, "ModuleCategory", "CategoryID", "MenuID,CategoryFileIDS,CategoryNewsIDS,CategoryProductIDS,CategoryZip,CategoryTopID,CategoryName,CategoryShort,CategoryTColor,CategoryImage,CategoryImageAdv,CategoryRemark,CategoryContent,CategoryHot,CategoryMetaTitle,CategoryMetaKeywords,CategoryMetaDescription,CategorySort", "Category");
                // The module tables pass an empty prefix, since their columns are plain Language
                // and AboutID.
                SysLanguage.AddSync(keys, "ModuleArticle", "ID", "MenuID,CategoryID,UserID,Title,Short,Image,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Hot", "");
                SysLanguage.AddSync(keys, "ModuleFile", "ID", "MenuID,UserID,Gather,FileIDS,NewsIDS,ProductIDS,CategoryID,CategoryIDS,Title,TColor,Short,Tag,Author,Source,Name,Size,Url,Preview,Total,TotalDownload,Date,DateUpdate,Image,Images,ImagesIndex,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Attr1,Attr2,Attr3,Attr4,Attr5,Hot", "");
                SysLanguage.AddSync(keys, "ModuleNews", "ID", "MenuID,UserID,Gather,FileIDS,NewsIDS,ProductIDS,Zip,CategoryID,CategoryIDS,Title,TColor,Short,Tag,Author,Source,Date,DateUpdate,Total,Image,Images,ImagesIndex,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Attr1,Attr2,Attr3,Attr4,Attr5,Hot", "");
                SysLanguage.AddSync(keys, "ModuleProduct", "ID", "MenuID,UserID,Gather,FileIDS,NewsIDS,ProductIDS,Zip,CategoryID,BrandID,CategoryIDS,Title,Short,TColor,Tag,Item,Author,Source,Price,PriceOld,Weight,Volume,Stock,Units,Size,Date,DateUpdate,Total,Hot,Open,Image,Images,Remark,Content,MetaTitle,MetaKeywords,MetaDescription,Color,ColorImages,ColorImagesIndex,PriceArea,Attr1,Attr2,Attr3,Attr4,Attr5", "");
                SysLanguage.AddSync(keys, "ModuleHr", "HrID", "MenuID,HrTitle,HrNumber,HrWork,HrAddress,HrStartDate,HrEndDate,HrDes,HrAsk,HrName,HrEmail,HrTel,HrHot,HrOpen", "Hr");
            }
        }

        /// <summary>
        /// 版本同步添加
        /// </summary>
        /// <param name="tableName">数据表名称</param>
        /// <param name="tableKey">表主键</param>
        /// <param name="tableColumns">同步字段（除了主键和语言字段需要一致，其他字段类型支持一致支持复制）</param>
        /// <param name="tablePrefix">筛选字段前缀</param>
        public static void AddSync(IList<ModelKey> keys, string tableName, string tableKey, string tableColumns, string tablePrefix)
        {
            // Index i of items, syncs and keys all refer to the same language.
            IList<int> items = SysLanguage.Count(tableName, tableKey, tablePrefix + "Language", keys);
            if (items != null && items.Count > 0)
            {
                IList<int> syncs = new List<int>();
                // Counts are never negative, so starting maxTotal at 0 is enough. If every count
                // is 0, every deficit is 0 and nothing is copied.
                int total = 0, maxTotal = 0;
                foreach (int val in items)
                {
                    total = val;
                    maxTotal = total > maxTotal ? total : maxTotal;
                }
                int indexMax = 0;
                int index = 0;
                foreach (int val in items)
                {
                    total = val;
                    // Each entry is how many rows that language lacks compared with the largest
                    // count.
                    syncs.Add(maxTotal - total);
                    // The first language with the largest count becomes the source. Example:
                    // counts [5,8,8] give maxTotal 8, syncs [3,0,0] and indexMax 1. If the maximum
                    // is at index 0, indexMax simply stays 0.
                    if (total == maxTotal && indexMax == 0)
                        indexMax = index;
                    index++;
                }
                //找出最大
                index = 0;
                // Walks keys to position indexMax to get the source language's key.
                string maxLanguage = string.Empty;
                foreach (ModelKey key in keys)
                {
                    if (index == indexMax)
                    {
                        maxLanguage = key.Key;
                        break;
                    }
                    index++;
                }
                index = 0;
                foreach (ModelKey key in keys)
                {
                    // Skips the source language and any language already at the maximum.
                    if (maxLanguage != key.Key && syncs[index] > 0)
                    {
                        // The deficit becomes Sync's limit, so a language 3 rows short gets the
                        // source's 3 newest rows. Relinking runs right after, only for the
                        // language just filled.
                        SysLanguage.Sync(tableName, tableKey, tablePrefix, tableColumns, maxLanguage, key.Key, syncs[index].ToString());
                        // Tables with no case here, SysAdv and ModuleHr, get no relinking.
                        switch (tableName)
                        {
                            case "SysLink"://导航
                                SysLanguage.SysLink(key.Key);
                                break;
                            case "ModuleCategory"://栏目
                                SysLanguage.Category(key.Key);
                                break;
                            case "SysVote"://投票
                            case "ModuleBrand"://品牌
                                SysLanguage.TopID(tableName, tablePrefix, tableKey, key.Key);
                                break;
                            case "ModuleArticle"://文章
                            case "ModuleNews"://新闻
                            case "ModuleProduct"://产品
                            case "ModuleFile"://下载
                                SysLanguage.Module(key.Key, tableName);
                                break;
                        }
                    }
                    index++;
                }
            }
        }
        public static IList<ModelKey> List(string val)
        {
            IList<ModelKey> keys = new List<ModelKey>();
            // Languages has the form "names|keys", each part a comma-separated list, with names
            // and keys paired by position.
            if (Config.EntityConfigSetting().Languages != string.Empty)
            {
                // A Languages value without '|' makes items[1] throw IndexOutOfRangeException.
                string[] items = Config.EntityConfigSetting().Languages.Split('|');
                string[] nameArr = items[0].Split(',');
                string[] keyArr = items[1].Split(',');
                // If the counts of names and keys differ, no language is returned. Callers then
                // see an empty list, so nothing is counted or copied.
                if (keyArr.Length > 0 && keyArr.Length == nameArr.Length)
                {
                    for (int i = 0; i < keyArr.Length; i++)
                        keys.Add(new ModelKey(keyArr[i], nameArr[i], val == keyArr[i]));
                }
            }
            return keys;
        }
    }
}
