/*
 * Builds SQL WHERE fragments as strings for the DAL list, pager and count queries. The small
 * Where* helpers each wrap one DBAccess condition builder. They return either a fragment or an
 * empty string. The SqlWhere* builders append several of these fragments in turn to a
 * StringBuilder with no separator between them. A fragment therefore has to carry its own leading
 * connector, as the literal "AND ((...))" in SqlWhereShopCart does. Sentinel values switch filters
 * off: hot 0 and topID -1 add nothing. SqlWhere takes the language from MyLanguages.AdminGet(),
 * while the module builders use MyLanguages.Value(language). The shop and member builders read the
 * current UserLogin.UserID.
 */
using System.Text;

namespace peldarel.start.DAL
{
    /// <summary>
    /// 类说明：SqlWhere 帮助类
    /// 注意事项：严禁sql注入
    /// </summary>
    public class Common
    {
        /// <summary>
        /// 公共ModelBase数据存取对象方法：查询未删除数据
        /// </summary>
        /// <param name="tablePrefix">数据表名称，通常以_namespace+TableName中赋值</param>
        /// <remarks>
        /// 返回SQL语句 XY.Open=1
        /// </remarks>
        public static string WhereOpen(string tablePrefix)
        {
            // Open is appended to the prefix with no dot, so "Menu" tests MenuOpen and "" tests a
            // bare Open column; the flag is always compared with true.
            return DBAccess.WhereBoolean(tablePrefix + "Open", true);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：查询推荐
        /// </summary>
        /// <param name="tablePrefix">数据表名称，通常以_namespace+TableName中赋值</param>
        /// <remarks>
        /// 返回SQL语句 XY.Hot like '%#$ID$#%'
        /// </remarks>
        public static string WhereHot(string tablePrefix, int hot)
        {
            // A hot of 0 means no filter and returns an empty string; any other value, for example
            // 3, becomes the text "3" and is matched with WhereLike on prefix plus Hot, such as
            // CategoryHot.
            return 0 != hot ? DBAccess.WhereLike(tablePrefix + "Hot", hot.ToString()) : string.Empty;
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：查询类别编号
        /// </summary>
        /// <param name="tablePrefix">数据表名称，通常以_namespace+TableName中赋值</param>
        /// <remarks>
        /// 返回SQL语句 XY.TopID=id
        /// </remarks>
        public static string WhereTopID(string tablePrefix, int topID)
        {
            // Here the no-filter sentinel is -1, not 0, so a topID of 0 still produces an equality
            // test against TopID 0.
            return -1 != topID ? DBAccess.WhereIntEquals(tablePrefix + "TopID", topID) : string.Empty;
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：查询推荐，不加表名前缀
        /// </summary>
        /// <remarks>
        /// 返回SQL语句 Hot like '%#$ID$#%'
        /// </remarks>
        public static string WhereHot(int hot)
        {
            // Works like the prefixed overload with the column fixed to Hot; SqlWhere uses it
            // because its column names carry no prefix.
            return 0 != hot ? DBAccess.WhereLike("Hot", hot.ToString()) : string.Empty;
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：根据菜单编号查询type
        /// </summary>
        public static string WhereMenuID(string tableName, int menuid)
        {
            // Unlike the prefix helpers, this one inserts a dot, so tableName acts as a table
            // qualifier: "ModuleNews" gives ModuleNews.MenuID. WhereIntEqualsNull decides whether
            // a given menuid adds a filter.
            return DBAccess.WhereIntEqualsNull(tableName + ".MenuID", menuid);
        }

        /// <summary>
        /// Passes ModuleCategory.CategoryID and CategoryTopID to one DBAccess helper together with
        /// categoryid, so any query that uses this fragment must be able to reach the
        /// ModuleCategory columns.
        /// </summary>
        public static string WhereCategoryID(int categoryid)
        {
            return DBAccess.WhereIntInEquals("ModuleCategory.CategoryID", "CategoryTopID", categoryid);
        }

        /// <summary>
        /// The language column is the table prefix plus Language, like the TopID column.
        /// </summary>
        public static string WhereCategoryTopID(string tableName, string tablePrefix, string language, int menuid, int topid)
        {
            // Joins three fragments in order: menu, top id, language. MenuID is qualified with
            // tableName, while TopID and Language use tablePrefix, so the two can differ, for
            // example "ModuleCategory" with the prefix "Category".
            return WhereMenuID(tableName, menuid) + WhereTopID(tablePrefix, topid) +
                WhereLanguage(tablePrefix + "Language", MyLanguages.Value(language));
        }

        /// <summary>
        /// The language column is compared with the given language.
        /// </summary>
        public static string WhereLanguage(string column, string language)
        {
            // Every language filter goes through this one exact-match helper. The column is passed
            // whole, for example "CategoryLanguage" or the bare "Language".
            return DBAccess.WhereStringEquals(column, language);
        }

        /// <summary>
        /// 公共ModelBase数据存取对象方法：生成SQL分页查询类型
        /// </summary>
        public static string SqlWhere(string type, int menuid, int categoryid, int hot, string key)
        {
            // Each case appends its filters in sequence. A type that is not listed, or null,
            // matches no case, and the method then returns an empty string.
            StringBuilder strWhere = new StringBuilder();
            switch (type)
            {
                // Several type names share one branch, so "category" and "CategoryIDS" produce
                // identical filters.
                case "category":
                case "CategoryIDS":
                    {
                        // Admin lists always filter by the admin language from
                        // MyLanguages.AdminGet() and never by a passed-in language.
                        strWhere.Append(WhereLanguage("CategoryLanguage", MyLanguages.AdminGet()));
                        strWhere.Append(WhereMenuID("ModuleCategory", menuid));
                        break;
                    }
                case "article":
                    {
                        strWhere.Append(WhereLanguage("Language", MyLanguages.AdminGet()));
                        strWhere.Append(WhereMenuID("ModuleArticle", menuid));
                        // Every content branch applies categoryid and hot in the same way;
                        // WhereHot adds nothing when hot is 0.
                        strWhere.Append(WhereCategoryID(categoryid));
                        strWhere.Append(WhereHot(hot));
                        // CSTR(ID) turns the numeric ID into text and joins it with Title, so one
                        // LIKE on key tests both. For ID 12 and title Cat, the tested text is
                        // 12Cat.
                        strWhere.Append(DBAccess.WhereLike("(CSTR(ID)+Title)", key));
                        break;
                    }
                case "news":
                case "NewsIDS":
                case "CategoryNewsIDS":
                    {
                        strWhere.Append(WhereLanguage("Language", MyLanguages.AdminGet()));
                        strWhere.Append(WhereMenuID("ModuleNews", menuid));
                        strWhere.Append(WhereCategoryID(categoryid));
                        strWhere.Append(WhereHot(hot));
                        // The news, file and product branches also search the Tag text; this
                        // branch's filters are the same as the file branch's.
                        strWhere.Append(DBAccess.WhereLike("(CSTR(ID)+Title+Tag)", key));
                        break;
                    }
                case "file":
                case "FileIDS":
                case "CategoryFileIDS":
                case "Zip":
                case "CategoryZip":
                    {
                        strWhere.Append(WhereLanguage("Language", MyLanguages.AdminGet()));
                        strWhere.Append(WhereMenuID("ModuleFile", menuid));
                        strWhere.Append(WhereCategoryID(categoryid));
                        strWhere.Append(WhereHot(hot));
                        strWhere.Append(DBAccess.WhereLike("(CSTR(ID)+Title+Tag)", key));
                        break;
                    }
                case "product":
                case "ProductIDS":
                case "CategoryProductIDS":
                    {
                        strWhere.Append(WhereLanguage("Language", MyLanguages.AdminGet()));
                        strWhere.Append(WhereMenuID("ModuleProduct", menuid));
                        strWhere.Append(WhereCategoryID(categoryid));
                        strWhere.Append(WhereHot(hot));
                        // Product search adds Item between Title and Tag in the joined text.
                        strWhere.Append(DBAccess.WhereLike("(CSTR(ID)+Title+Item+Tag)", key));

                        break;
                    }
                case "brand":
                    {
                        strWhere.Append(WhereLanguage("BrandLanguage", MyLanguages.AdminGet()));
                        // Brand filters only by language and menu; it ignores key, hot and
                        // categoryid.
                        strWhere.Append(WhereMenuID("ModuleBrand", menuid));

                        break;
                    }
                case "hr":
                    {
                        strWhere.Append(WhereLanguage("HrLanguage", MyLanguages.AdminGet()));
                        strWhere.Append(WhereMenuID("ModuleHr", menuid));
                        // The Hr columns carry the Hr prefix, so the ID text comes from HrID and
                        // the searched title from HrTitle.
                        strWhere.Append(DBAccess.WhereLike("(CSTR(HrID)+HrTitle)", key));

                        break;
                    }
                case "hrbio":
                    {
                        // categoryid is used as the HrID that ModuleHrBio rows must match, and the
                        // menu filter is qualified with ModuleHr.
                        strWhere.Append(DBAccess.WhereIntEqualsNull("ModuleHrBio.HrID", categoryid));
                        strWhere.Append(WhereMenuID("ModuleHr", menuid));

                        break;
                    }
                case "message":
                    {
                        // Messages get no language filter; key is matched against the MsgID text
                        // joined with MsgUserName.
                        strWhere.Append(WhereMenuID("ModuleMessage", menuid));
                        strWhere.Append(DBAccess.WhereLike("(CSTR(MsgID)+MsgUserName)", key));

                        break;
                    }
                case "syslink":
                    {
                        strWhere.Append(WhereLanguage("LinkLanguage", MyLanguages.AdminGet()));
                        // categoryid is reused here as the link type.
                        strWhere.Append(DBAccess.WhereIntEqualsNull("LinkType", categoryid));

                        break;
                    }
                case "sysadv":
                    {
                        strWhere.Append(WhereLanguage("AdvLanguage", MyLanguages.AdminGet()));
                        strWhere.Append(DBAccess.WhereLike("(CSTR(AdvID)+AdvName)", key));

                        break;
                    }
                case "sysvote":
                    {
                        strWhere.Append(WhereLanguage("VoteLanguage", MyLanguages.AdminGet()));
                        // categoryid is reused here as VoteTopID.
                        strWhere.Append(DBAccess.WhereIntEqualsNull("VoteTopID", categoryid));

                        break;
                    }
                case "syscategory":
                    {
                        // Here key is an exact CategoryType match, not a LIKE search.
                        strWhere.Append(DBAccess.WhereStringEquals("CategoryType", key));

                        break;
                    }
                case "shopindent":
                    {
                        // The indent text is IndentItem joined with the ID text and compared for
                        // equality with key; the state value arrives through categoryid.
                        strWhere.Append(DBAccess.WhereStringEqualsNull("(IndentItem+CSTR(IndentID))", key));
                        strWhere.Append(DBAccess.WhereIntEqualsNull("IndentState", categoryid));

                        break;
                    }
                case "membercollection":
                    {
                        // This branch matches only Title; it adds neither the UserID filter nor
                        // the open filter that SqlWhereMemberCollection adds.
                        strWhere.Append(DBAccess.WhereLike("Title", key));

                        break;
                    }
            }
            return strWhere.ToString();
        }

        /// <summary>
        /// 模块：菜单
        /// </summary>
        public static string SqlWhereMenu(string ids)
        {
            StringBuilder strWhere = new StringBuilder();

            // Keeps only open menus and limits them to the MenuID list in ids, which is passed to
            // WhereIn as a raw string.
            strWhere.Append(WhereOpen("Menu"));
            //范围
            strWhere.Append(DBAccess.WhereIn("MenuID", ids));

            return strWhere.ToString();
        }

        /// <summary>
        /// 模块：类别
        /// </summary>
        public static string SqlWhereCategory(string mode, string language, int menuid, int categoryid, int hot, string ids, string key)
        {
            StringBuilder strWhere = new StringBuilder();

            strWhere.Append(WhereOpen("Category"));
            //范围
            strWhere.Append(DBAccess.WhereIn("CategoryID", ids));
            strWhere.Append(WhereHot("Category", hot));
            strWhere.Append(WhereLanguage("CategoryLanguage", MyLanguages.Value(language)));
            strWhere.Append(WhereMenuID("ModuleCategory", menuid));
            // mode decides how CategoryTopID is filtered. "1" uses WhereIntEqualsNull with
            // categoryid. "2" keeps rows whose CategoryTopID is not 0 and ignores categoryid. Any
            // other mode uses WhereIntEquals with categoryid.
            switch (mode)
            {
                case "1":
                    strWhere.Append(DBAccess.WhereIntEqualsNull("CategoryTopID", categoryid)); break;
                case "2":
                    strWhere.Append(DBAccess.WhereIntNoEquals("CategoryTopID", 0)); break;
                default:
                    strWhere.Append(DBAccess.WhereIntEquals("CategoryTopID", categoryid)); break;
            }

            // The key search runs on CategoryName only, after all the structural filters.
            strWhere.Append(DBAccess.WhereLike("CategoryName", key));

            return strWhere.ToString();
        }

        /// <summary>
        /// 模块：文章
        /// </summary>
        public static string SqlWhereArticle(string language, int menuid, int categoryid, int hot, string ids, string key)
        {
            StringBuilder strWhere = new StringBuilder();

            // An empty prefix makes the open and hot columns the bare Open and Hot.
            strWhere.Append(WhereOpen(""));
            //范围
            strWhere.Append(DBAccess.WhereIn("ID", ids));
            strWhere.Append(WhereHot("", hot));
            strWhere.Append(WhereLanguage("Language", MyLanguages.Value(language)));
            // Here key matches Title only, which is narrower than the article branch of SqlWhere,
            // where the ID text is searched too.
            strWhere.Append(DBAccess.WhereLike("Title", key));
            strWhere.Append(WhereMenuID("ModuleArticle", menuid));
            strWhere.Append(WhereCategoryID(categoryid));

            return strWhere.ToString();
        }

        /// <summary>
        /// 模块：下载
        /// </summary>
        public static string SqlWhereFile(string mode, string language, int menuid, int categoryid, int hot, string ids, string key)
        {
            StringBuilder strWhere = new StringBuilder();

            strWhere.Append(WhereOpen(""));
            // In mode "1" an empty ids list becomes an ID = 0 test rather than being passed to
            // WhereIn. With mode "1" and ids "", the fragment asks for ID 0; every other mode
            // passes ids as given.
            switch (mode)
            {
                case "1":
                    if (ids != string.Empty)
                    {
                        strWhere.Append(DBAccess.WhereIn("ID", ids));
                    }
                    else
                    {
                        strWhere.Append(DBAccess.WhereIntEquals("ID", 0));
                    }
                    break;
                default:
                    strWhere.Append(DBAccess.WhereIn("ID", ids));
                    break;
            }
            //范围
            strWhere.Append(WhereHot("", hot));
            strWhere.Append(WhereLanguage("Language", MyLanguages.Value(language)));
            strWhere.Append(DBAccess.WhereLike("Title", key));
            strWhere.Append(WhereMenuID("ModuleFile", menuid));
            strWhere.Append(WhereCategoryID(categoryid));

            return strWhere.ToString();
        }

        /// <summary>
        /// 模块：新闻
        /// </summary>
        public static string SqlWhereNews(string mode, string language, int menuid, int categoryid, int hot, string ids, string key)
        {
            StringBuilder strWhere = new StringBuilder();

            strWhere.Append(WhereOpen(""));
            // Uses the same mode "1" rule as SqlWhereFile: an empty ids list becomes an ID = 0
            // test.
            switch (mode)
            {
                case "1":
                    if (ids != string.Empty)
                    {
                        strWhere.Append(DBAccess.WhereIn("ID", ids));
                    }
                    else
                    {
                        strWhere.Append(DBAccess.WhereIntEquals("ID", 0));
                    }
                    break;
                default:
                    strWhere.Append(DBAccess.WhereIn("ID", ids));
                    break;
            }
            //范围
            strWhere.Append(WhereHot("", hot));
            strWhere.Append(WhereLanguage("Language", MyLanguages.Value(language)));
            strWhere.Append(DBAccess.WhereLike("Title", key));
            strWhere.Append(WhereMenuID("ModuleNews", menuid));
            strWhere.Append(WhereCategoryID(categoryid));

            return strWhere.ToString();
        }

        /// <summary>
        /// 模块：产品
        /// </summary>
        public static string SqlWhereProduct(string mode, string language, int menuid, int categoryid, int hot, string ids, string key)
        {
            StringBuilder strWhere = new StringBuilder();

            strWhere.Append(WhereOpen(""));
            // Uses the same mode "1" rule for empty ids as SqlWhereFile and SqlWhereNews.
            switch (mode)
            {
                case "1":
                    if (ids != string.Empty)
                    {
                        strWhere.Append(DBAccess.WhereIn("ID", ids));
                    }
                    else
                    {
                        strWhere.Append(DBAccess.WhereIntEquals("ID", 0));
                    }
                    break;
                default:
                    strWhere.Append(DBAccess.WhereIn("ID", ids));
                    break;
            }
            //范围
            strWhere.Append(WhereHot("", hot));
            strWhere.Append(WhereLanguage("Language", MyLanguages.Value(language)));
            // Product search covers the ID text plus Title, Item and Tag, which is wider than the
            // Title-only search in the file and news builders.
            strWhere.Append(DBAccess.WhereLike("(CSTR(ID)+Title+Item+Tag)", key));
            strWhere.Append(WhereMenuID("ModuleProduct", menuid));
            strWhere.Append(WhereCategoryID(categoryid));

            return strWhere.ToString();
        }

        /// <summary>
        /// 模块：招聘
        /// </summary>
        public static string SqlWhereHr(string language, int menuid, int hot, string ids, string key)
        {
            StringBuilder strWhere = new StringBuilder();

            // With the Hr prefix, the open and hot filters land on HrOpen and HrHot.
            strWhere.Append(WhereOpen("Hr"));
            //范围
            strWhere.Append(DBAccess.WhereIn("HrID", ids));
            strWhere.Append(WhereHot("Hr", hot));
            strWhere.Append(WhereLanguage("HrLanguage", MyLanguages.Value(language)));
            strWhere.Append(DBAccess.WhereLike("HrTitle", key));
            strWhere.Append(WhereMenuID("ModuleHr", menuid));

            return strWhere.ToString();
        }

        /// <summary>
        /// 模块：留言
        /// </summary>
        public static string SqlWhereMessage(int menuid, int hot, string ids, string key)
        {
            StringBuilder strWhere = new StringBuilder();

            // With the Msg prefix, the filters target MsgOpen and MsgHot. Here key matches
            // MsgContent, whereas the SqlWhere message branch matches the MsgID text joined with
            // MsgUserName.
            strWhere.Append(WhereOpen("Msg"));
            //范围
            strWhere.Append(DBAccess.WhereIn("MsgID", ids));
            strWhere.Append(WhereHot("Msg", hot));
            strWhere.Append(DBAccess.WhereLike("MsgContent", key));
            strWhere.Append(WhereMenuID("ModuleMessage", menuid));

            return strWhere.ToString();
        }

        /// <summary>
        /// 系统：链接
        /// </summary>
        /// <param name="mode">模式，0：显示全部链接 1：显示非同级</param>
        /// <param name="language">语言</param>
        /// <param name="id">链接类型id，LinkType</param>
        /// <param name="topid">链接类型topid，LinkTopID</param>
        public static string SqlWhereSysLink(string mode, string language, int id, int topid)
        {
            StringBuilder strWhere = new StringBuilder();

            strWhere.Append(WhereLanguage("LinkLanguage", MyLanguages.Value(language)));
            strWhere.Append(WhereOpen("Link"));
            strWhere.Append(DBAccess.WhereIntEquals("LinkType", id));
            // Mode "1" passes topid to WhereIntEqualsNull, and every other mode uses
            // WhereIntEquals; both test LinkTopID.
            switch (mode)
            {
                case "1":
                    strWhere.Append(DBAccess.WhereIntEqualsNull("LinkTopID", topid));
                    break;
                default:
                    strWhere.Append(DBAccess.WhereIntEquals("LinkTopID", topid));
                    break;
            }
            return strWhere.ToString();
        }

        /// <summary>
        /// 系统：广告
        /// </summary>
        /// <param name="language">语言</param>
        /// <param name="ids">advid ids</param>
        public static string SqlWhereSysAdv(string language, string ids)
        {
            StringBuilder strWhere = new StringBuilder();

            strWhere.Append(WhereLanguage("AdvLanguage", MyLanguages.Value(language)));
            strWhere.Append(WhereOpen("Adv"));
            // Only open ads in the current language whose AdvID is in ids.
            strWhere.Append(DBAccess.WhereIn("AdvID", ids));

            return strWhere.ToString();
        }

        /// <summary>
        /// 系统：调查
        /// </summary>
        public static string SqlWhereSysVote(string language, int id)
        {
            StringBuilder strWhere = new StringBuilder();

            strWhere.Append(WhereLanguage("VoteLanguage", MyLanguages.Value(language)));
            strWhere.Append(WhereOpen("Vote"));
            // id is compared for equality with VoteTopID, after the language and open filters.
            strWhere.Append(DBAccess.WhereIntEquals("VoteTopID", id));

            return strWhere.ToString();
        }

        /// <summary>
        /// 购物车
        /// </summary>
        public static string SqlWhereShopCart()
        {
            StringBuilder strWhere = new StringBuilder();

            // A UserID of 0 means no logged-in user, so the cart is found only by the pair of Guid
            // and client IP.
            if (UserLogin.UserID == 0)
            {
                strWhere.Append(DBAccess.WhereStringEquals("Guid", ShopCart.Guid()));
                strWhere.Append(DBAccess.WhereStringEquals("GuidIP", UtilsRequest.IP()));
            }
            else
            {
                // This branch is written by hand because it needs an OR. A logged-in user matches
                // either rows with the current Guid and IP or rows with their own ShopCart.UserID.
                // Nulls become empty strings, and single quotes are doubled so the values fit
                // inside the quoted literals.
                strWhere.AppendFormat("AND ((Guid='{0}' AND GuidIP='{1}') OR {2}.UserID={3})",
                                      (ShopCart.Guid() ?? string.Empty).Replace("'", "''"),
                                      (UtilsRequest.IP() ?? string.Empty).Replace("'", "''"),
                                      "ShopCart", UserLogin.UserID);
            }
            return strWhere.ToString();
        }
        /// <summary>
        /// 订单
        /// </summary>
        public static string SqlWhereShopIndent(int state, string key)
        {
            StringBuilder strWhere = new StringBuilder();

            // Orders are always scoped to the current UserLogin.UserID, and a value of 0 is passed
            // through as the filter value.
            strWhere.Append(DBAccess.WhereIntEquals("UserID", UserLogin.UserID));
            strWhere.Append(DBAccess.WhereStringEqualsNull("(IndentItem+CSTR(IndentID))", key));
            strWhere.Append(DBAccess.WhereIntEqualsNull("IndentState", state));

            return strWhere.ToString();
        }
        /// <summary>
        /// 地址薄
        /// </summary>
        public static string SqlWhereShopAddress()
        {
            StringBuilder strWhere = new StringBuilder();

            // The UserID column is qualified with ShopAddress to name the address table's own
            // column.
            strWhere.Append(DBAccess.WhereIntEquals("ShopAddress.UserID", UserLogin.UserID));

            return strWhere.ToString();
        }
        /// <summary>
        /// 会员收藏
        /// </summary>
        public static string SqlWhereMemberCollection(string key)
        {
            StringBuilder strWhere = new StringBuilder();

            // An empty prefix tests the bare Open column, and the rows are then limited to the
            // current user's MemberCollection.UserID.
            strWhere.Append(WhereOpen(""));
            strWhere.Append(DBAccess.WhereLike("Title", key));
            strWhere.Append(DBAccess.WhereIntEquals("MemberCollection.UserID", UserLogin.UserID));

            return strWhere.ToString();
        }

        /// <summary>
        /// 支付方式
        /// </summary>
        /// <returns></returns>
        public static string SqlWhereShopPayment()
        {
            StringBuilder strWhere = new StringBuilder();

            strWhere.Append(WhereOpen("Payment"));

            return strWhere.ToString();
        }

        /// <summary>
        /// 物流表
        /// </summary>
        /// <returns></returns>
        public static string SqlWhereShopLogistics()
        {
            StringBuilder strWhere = new StringBuilder();

            // Payment and logistics filters consist of the open flag alone, from the Payment and
            // Logistics prefixes.
            strWhere.Append(WhereOpen("Logistics"));

            return strWhere.ToString();
        }
    }
}
