/*
 * Builds HTML fragments for the admin forms and returns each one as a string. The fragments
 * include select lists, text and hidden inputs, radio and checkbox groups, editor, date, colour
 * and upload widgets, and a short result message. Every method is static and only returns markup
 * built with StringBuilder or string.Format. Select lists are filled either from the three fixed
 * string tables at the top or from rows returned by the data classes' List and ListTree. Those
 * calls take a filter string assembled by concatenating Common and DBAccess where-helpers, usually
 * scoped to the language from MyLanguages.AdminGet() and a menu ID. Several widgets emit inline
 * script that finds elements by the ids written just before it, so those ids and the script text
 * must stay in step.
 */
using System;
using System.Text;
using peldarel.start.DAL;

namespace peldarel.start
{
    /// <summary>
    /// Admin页面HTML控件
    /// </summary>
    public class MyControls
    {
        /// <summary>
        /// Module names listed by SelectMenuModuleName. Each string is both the option value and
        /// its visible label, so the stored value is the text itself. Renaming an entry means
        /// records saved under the old text no longer match any option.
        /// </summary>
        private static readonly string[] _ModuleName = new string[]
	    {	
            /*  Admin模块名称  */
    	    "单篇文章",        //单篇文章
            "文件下载",        //文件下载
            "新闻图片",        //新闻图片
            "产品展示",        //产品展示
            "在线留言",        //在线留言
            "人才招聘"         //人才招聘
	    };
        /// <summary>
        /// Ten system page names listed by SelectSystemUrl. Each name serves as both value and
        /// label.
        /// </summary>
        private static readonly string[] _SystemPage = new string[] 
        {
            /*  Admin内容模型-链接地址  */
            "网站首页",
            "登录页面",
            "注册页面",
            "站点地图",
            "在线留言",
            "在线订单",
            "设为首页",
            "加入收藏",
            "会员中心",
            "会员订单"
        };
        /// <summary>
        /// Link type labels. A link type is stored as a number equal to the array position plus
        /// one: SelectLinkType writes i + 1 as the option value, and SelectTextLinkType reads
        /// AdminLinkType[val - 1]. Inserting or reordering entries shifts the label of every stored
        /// type after that point, while appending keeps existing numbers valid. The valid stored
        /// range is 1 to 11.
        /// </summary>
        private static readonly string[] AdminLinkType =  new string[] 
        {
	        /*  Admin链接  */
    	    "顶部导航链接"  ,  //顶部导航链接
    	    "底部站点链接"  ,  //底部站点链接
    	    "Banner图片"    ,  //Banner图片
    	    "文字友情链接"  ,  //文字友情链接
    	    "图片友情链接"  ,  //图片友情链接
    	    "顶部快捷链接"  ,  //顶部快捷链接
    	    "热门搜索关键词",  //热门搜索关键词
    	    "大屏海报图片"  ,  //大屏海报图片
            "备用链接一"    ,  //备用链接一
            "备用链接二"    ,  //备用链接二
            "备用链接三"       //备用链接三
	    };

        #region 系统模型管理
        /// <summary>
        /// 模块名称,Select
        /// </summary>
        public static string SelectMenuModuleName(string id, string val)
        {
            // Builds the module-name select. The id argument is written as both the element id and
            // its name, so the chosen value is posted under that key.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\">", id);
            // The placeholder has an empty value, so submitting without a choice posts an empty
            // string.
            sb.AppendFormat("<option value=\"{0}\">{1}</option>", "", "--请选择--");
            // The option value and the label are the same string. The match test uses ordinary
            // string equality, which is exact and case-sensitive, so only an identical val is
            // passed to UtilsControl.Selected as true.
            for (int i = 0; i < _ModuleName.Length; i++) sb.AppendFormat("<option value=\"{0}\" {1}>{0}</option>", _ModuleName[i], UtilsControl.Selected(_ModuleName[i] == val));
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// MenuID-menu,Select
        /// </summary>
        public static string SelectMenuID(string id, int val)
        {
            // Lists every menu row, because the filter and ordering arguments are empty. MenuName
            // is the label and MenuID is the value. The placeholder value is "0", so an unchosen
            // field posts "0", in line with the int type of val.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\">", id);
            sb.AppendFormat("<option value=\"{0}\">{1}</option>", "0", "--请选择--");
            // The format string puts {1} (MenuID) in the value and {0} (MenuName) in the text, so
            // the argument order differs from the order of the placeholders in the output.
            foreach (ModelModuleMenu mod in ModuleMenu.List("", "", "")) { sb.AppendFormat("<option value=\"{1}\" {2}>{0}</option>", mod.MenuName, mod.MenuID, UtilsControl.Selected(mod.MenuID == val)); }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// MenuID-menu,ModuleName,Select
        /// </summary>
        public static string SelectMenuID(string id, int val, string moduleName)
        {
            // Same output shape as the other overload, but the rows are narrowed to menus whose
            // MenuModuleName column equals moduleName.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\">", id);
            sb.AppendFormat("<option value=\"{0}\">{1}</option>", "0", "--请选择--");
            // DBAccess.WhereStringEquals builds the filter text for the MenuModuleName comparison.
            // The two empty strings leave the remaining List arguments blank, as in the unfiltered
            // overload.
            foreach (ModelModuleMenu mod in ModuleMenu.List(DBAccess.WhereStringEquals("MenuModuleName", moduleName), "", ""))
            {
                sb.AppendFormat("<option value=\"{1}\" {2}>{0}</option>", mod.MenuName, mod.MenuID, UtilsControl.Selected(mod.MenuID == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 热门,Select
        /// </summary>
        public static string SelectHot(string id, int val)
        {
            // Recommendation slots run from 1 to 9 because the loop stops before 10. The
            // placeholder value is empty. A val of 0, or any number outside 1 to 9, makes every
            // match test false.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\"  >", id);
            sb.AppendFormat("<option value=\"{0}\">{1}</option>", "", "--推荐位置--");
            for (int i = 1; i < 10; i++)
            {
                // Each slot number is both the option value and part of the label. For example, i
                // = 3 gives value "3" and the text "推荐3" after the tree-branch prefix.
                sb.AppendFormat("<option value=\"{0}\" {1}>├─&nbsp;推荐{0}</option>", i.ToString(), UtilsControl.Selected(i == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 系统栏目,Select
        /// </summary>
        public static string SelectSysCategory(string id)
        {
            // The select is only a helper for filling another field. Its id and name are "Select"
            // plus id, and the onchange handler copies the chosen value into the element whose id
            // is id itself. For example, id "Unit" renders a select named "SelectUnit" that writes
            // into #Unit.
            StringBuilder sb = new StringBuilder();
            // Because the picked value is copied by the jQuery call, an element with exactly that
            // id must already exist on the page. No option is pre-selected here; the target field
            // holds the current value.
            sb.AppendFormat("<select id=\"Select{0}\" name=\"Select{0}\" onchange=\"$('#{0}').val($(this).val());\" >", id);
            sb.AppendFormat("<option value=\"{0}\">{1}</option>", "", "--请选择--");
            // id also serves as the CategoryType filter. CategoryName is the label and
            // CategoryValue becomes the copied value.
            foreach (ModelSysCategory mod in SysCategory.List(DBAccess.WhereStringEquals("CategoryType", id))) { sb.AppendFormat("<option value=\"{1}\">{0}</option>", mod.CategoryName, mod.CategoryValue); }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 内容类别CategoryID,Select
        /// </summary>
        public static string SelectCategoryID(string id, int val, int menuid)
        {
            // The where fragments are appended in order and passed to ListTree as a single string.
            // The first limits rows to the admin's current language, and the second limits them to
            // categories of the given menu.
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append(Common.WhereLanguage("CategoryLanguage", MyLanguages.AdminGet()));
            sbWhere.Append(Common.WhereMenuID("ModuleCategory", menuid));

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\">", id);
            sb.AppendFormat("<option value=\"{0}\">{1}</option>", "0", "--请选择--");
            // ListTree, rather than List, supplies the rows, and they are written out in the order
            // it returns them.
            foreach (ModelModuleCategory mod in ModuleCategory.ListTree(sbWhere.ToString()))
            {
                // The indent depends on CategoryTopID. A value of 0 passes SelectSpace(0), and any
                // positive parent passes SelectSpace(1). Value {2} is CategoryID and {3} carries
                // the match against val.
                sb.AppendFormat("<option value=\"{2}\" {3}>{0}{1}</option>",
                    UtilsControl.SelectSpace(mod.CategoryTopID > 0 ? 1 : 0),
                    mod.CategoryName,
                    mod.CategoryID,
                    UtilsControl.Selected(mod.CategoryID == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 内容父栏目CategoryTopID,Select
        /// </summary>
        public static string SelectCategoryTopID(string id, int val, int menuid)
        {
            // Same language and menu scoping as SelectCategoryID, plus CategoryTopID equal to 0,
            // so only rows with no parent are offered as possible parents.
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append(Common.WhereLanguage("CategoryLanguage", MyLanguages.AdminGet()));
            // This extra filter sits between the language and menu fragments. Its position only
            // matters if the helpers depend on each other's prefix text.
            sbWhere.Append(DBAccess.WhereIntEquals("CategoryTopID", 0));
            sbWhere.Append(Common.WhereMenuID("ModuleCategory", menuid));

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\">", id);
            sb.AppendFormat("<option value=\"{0}\">{1}</option>", "0", "--请选择--");
            // Plain List is used here, with empty second and third arguments, and the options are
            // not indented.
            foreach (ModelModuleCategory mod in ModuleCategory.List(sbWhere.ToString(), "", ""))
            {
                sb.AppendFormat("<option value=\"{1}\" {2}>{0}</option>", mod.CategoryName, mod.CategoryID, UtilsControl.Selected(mod.CategoryID == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 品牌栏目BrandID,Select
        /// </summary>
        public static string SelectBrandID(string id, int val, int menuid)
        {
            // Brand rows are scoped the same way as categories, using the BrandLanguage column and
            // the ModuleBrand menu filter.
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append(Common.WhereLanguage("BrandLanguage", MyLanguages.AdminGet()));
            sbWhere.Append(Common.WhereMenuID("ModuleBrand", menuid));

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\">", id);
            sb.AppendFormat("<option value=\"{0}\">{1}</option>", "0", "--请选择--");
            foreach (ModelModuleBrand mod in ModuleBrand.ListTree(sbWhere.ToString()))
            {
                // Unlike SelectCategoryID, the indent is SelectSpace called with the raw
                // BrandTopID value, not a 0-or-1 flag.
                sb.AppendFormat("<option value=\"{2}\" {3}>{0}{1}</option>",
                    UtilsControl.SelectSpace(mod.BrandTopID),
                    mod.BrandName,
                    mod.BrandID,
                    UtilsControl.Selected(mod.BrandID == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 品牌父栏目BrandTopID,Select
        /// </summary>
        public static string SelectBrandTopID(string id, int val, int menuid)
        {
            // Only brands whose BrandTopID is 0 are listed, in the admin language and for the
            // given menu. They are written without indentation.
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append(Common.WhereLanguage("BrandLanguage", MyLanguages.AdminGet()));
            sbWhere.Append(DBAccess.WhereIntEquals("BrandTopID", 0));
            sbWhere.Append(Common.WhereMenuID("ModuleBrand", menuid));

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\">", id);
            sb.AppendFormat("<option value=\"{0}\">{1}</option>", "0", "--请选择--");
            foreach (ModelModuleBrand mod in ModuleBrand.List(sbWhere.ToString(), "", ""))
            {
                sb.AppendFormat("<option value=\"{1}\" {2}>{0}</option>", mod.BrandName, mod.BrandID, UtilsControl.Selected(mod.BrandID == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 模板,Select
        /// </summary>
        public static string SelectTemplates(string id, string val, bool isPc)
        {
            // Lists template folders from the site's templates directory. PC templates are the
            // folder names that do not end in "M", and the other list is the folder names that do.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            // UtilsRequest.MapPath() is joined directly with "templates/", so its result must end
            // with a path separator. DirectoryInfo.GetDirectories throws
            // DirectoryNotFoundException when the folder is missing.
            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(UtilsRequest.MapPath() + "templates/");
            // When there are no subfolders, the result is an empty select with no options at all.
            // There is no placeholder in either branch.
            if (dir.GetDirectories().Length > 0)
            {
                if (isPc)
                {
                    // GetDirectories is called again here, so the listing is read a second time
                    // after the length check.
                    foreach (System.IO.DirectoryInfo dinfo in dir.GetDirectories())
                    {
                        // EndsWith("M") is case-sensitive. For example, "default" appears in the
                        // PC list and "defaultM" appears in the other list, while "defaultm"
                        // counts as a PC template.
                        if (!dinfo.Name.EndsWith("M"))
                            sb.AppendFormat("<option value=\"{0}\" {1}>{2}</option>", dinfo.Name, UtilsControl.Selected(dinfo.Name == val), dinfo.Name);
                    }
                }
                else
                {
                    foreach (System.IO.DirectoryInfo dinfo in dir.GetDirectories())
                    {
                        if (dinfo.Name.EndsWith("M"))
                            sb.AppendFormat("<option value=\"{0}\" {1}>{2}</option>", dinfo.Name, UtilsControl.Selected(dinfo.Name == val), dinfo.Name);
                    }
                }
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 内容模型-系统链接,Select
        /// </summary>
        public static string SelectSystemUrl(string id)
        {
            StringBuilder sb = new StringBuilder();
            // The select always gets the fixed id "SystemUrl" and has no name attribute, so the
            // browser leaves it out of a normal form post.
            sb.AppendFormat("<select id=\"{0}\" class=\"selectsearch\" >", "SystemUrl");
            sb.AppendFormat("<option value=\"{0}\">{1}</option>", "", "--请选择--");
            // Each system page name is both the option value and the label. Nothing is
            // pre-selected.
            for (int i = 0; i < _SystemPage.Length; i++) sb.AppendFormat("<option value=\"{0}\">{0}</option>", _SystemPage[i]);
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 内容模型-内容链接,Select
        /// </summary>
        public static string SelectMenuUrl(string id)
        {
            // Builds one nested list of link targets: every menu, then its categories and/or
            // articles, each carrying a pipe-separated value. The select has the fixed id
            // "MenuUrl" and no name attribute.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" class=\"selectsearch\" >", "MenuUrl");
            sb.AppendFormat("<option value=\"{0}\" >{1}</option>", "", "--请选择--");

            // sbWhere is rebuilt for each menu so that filter fragments from one menu never carry
            // over into the next.
            StringBuilder sbWhere;
            // The menus come in the order ModuleMenu.List returns them, with empty filter and
            // ordering.
            foreach (ModelModuleMenu mod in ModuleMenu.List("", "", ""))
            {
                // A menu option's value is MenuHtml, a pipe, and MenuID. For example, MenuHtml
                // "news" with MenuID 3 gives "news|3".
                sb.AppendFormat("<option value=\"{0}\" >{1}</option>", mod.MenuHtml + "|" + mod.MenuID.ToString(), mod.MenuName);
                sbWhere = new StringBuilder();
                // Menus whose module type is anything other than "article" list only their
                // categories. Article menus list articles, either grouped under their categories
                // or flat, depending on MenuModuleShow.
                if (mod.MenuModuleType != "article")  //单篇文章
                {
                    // The categories are scoped to the admin language and this menu's ID.
                    sbWhere.Append(Common.WhereLanguage("CategoryLanguage", MyLanguages.AdminGet()));
                    sbWhere.Append(Common.WhereMenuID("ModuleCategory", mod.MenuID));
                    foreach (ModelModuleCategory cmod in ModuleCategory.ListTree(sbWhere.ToString()))
                    {
                        // A category option's value adds CategoryID as a third field, for example
                        // "news|3|12". Its indent is one SelectSpace(1) step plus
                        // SelectSpace(CategoryTopID), so a category sits at least one step under
                        // its menu.
                        sb.AppendFormat("<option value=\"{2}\">{0}{1}</option>",
                            UtilsControl.SelectSpace(1) + UtilsControl.SelectSpace(cmod.CategoryTopID),
                            cmod.CategoryName,
                            mod.MenuHtml + "|" + mod.MenuID.ToString() + "|" + cmod.CategoryID.ToString());
                    }
                }
                else
                {
                    // The grouped layout is chosen when UtilsString.IndexOf reports "CategoryID"
                    // within MenuModuleShow. Otherwise articles are listed straight under the
                    // menu.
                    if (UtilsString.IndexOf(mod.MenuModuleShow, "CategoryID"))
                    {
                        sbWhere.Append(Common.WhereLanguage("CategoryLanguage", MyLanguages.AdminGet()));
                        sbWhere.Append(Common.WhereMenuID("ModuleCategory", mod.MenuID));
                        // The category filter text was already turned into a string by ToString,
                        // so reassigning sbWhere inside this loop does not change the category
                        // query being iterated.
                        foreach (ModelModuleCategory cmod in ModuleCategory.ListTree(sbWhere.ToString()))
                        {
                            sb.AppendFormat("<option value=\"{2}\">{0}{1}</option>",
                                UtilsControl.SelectSpace(1) + UtilsControl.SelectSpace(cmod.CategoryTopID),
                                cmod.CategoryName,
                                mod.MenuHtml + "|" + mod.MenuID.ToString() + "|" + cmod.CategoryID.ToString());

                            // A new builder is created for each category, so that category's
                            // article filter carries only that category's ID.
                            sbWhere = new StringBuilder();
                            sbWhere.Append(Common.WhereLanguage("Language", MyLanguages.AdminGet()));
                            sbWhere.Append(Common.WhereMenuID("ModuleArticle", mod.MenuID));
                            sbWhere.Append(Common.WhereCategoryID(cmod.CategoryID));
                            // Articles are limited to the admin language (the Language column),
                            // this menu, and the current category.
                            foreach (ModelModuleArticle amod in ModuleArticle.List(sbWhere.ToString(), "", ""))
                            {
                                // An article option's value is MenuHtml, a pipe, the article ID,
                                // then two empty fields. For example, article 45 under "news"
                                // gives "news|45||", so the second field holds an article ID
                                // rather than a MenuID. The indent is SelectSpace(2), one step
                                // deeper than its category.
                                sb.AppendFormat("<option value=\"{2}\">{0}{1}</option>", UtilsControl.SelectSpace(2), amod.Title, mod.MenuHtml + "|" + amod.ID.ToString() + "||");
                            }
                        }
                    }
                    else
                    {
                        // The flat layout lists all of the menu's articles in the admin language
                        // at indent SelectSpace(1), using the same "MenuHtml|ID||" value shape.
                        sbWhere.Append(Common.WhereLanguage("Language", MyLanguages.AdminGet()));
                        sbWhere.Append(Common.WhereMenuID("ModuleArticle", mod.MenuID));
                        foreach (ModelModuleArticle amod in ModuleArticle.List(sbWhere.ToString(), "", ""))
                        {
                            sb.AppendFormat("<option value=\"{2}\">{0}{1}</option>", UtilsControl.SelectSpace(1), amod.Title, mod.MenuHtml + "|" + amod.ID.ToString() + "||");
                        }
                    }
                }
            }

            sb.Append("</select>");
            return sb.ToString();
        }
        #endregion

        #region 系统外链管理
        /// <summary>
        /// 链接类型,text绑定
        /// </summary>
        public static string SelectTextLinkType(int val)
        {
            // Maps a stored link type number to its label. For example, 3 returns
            // AdminLinkType[2], "Banner图片". Zero or a negative number returns an empty string, and
            // a number above 11 indexes past the array and throws IndexOutOfRangeException.
            return val > 0 ? AdminLinkType[val - 1] : string.Empty;
        }
        /// <summary>
        /// 父类,Select
        /// </summary>
        public static string SelectLinkTopID(string id, int val)
        {
            // Possible parent links are the rows in the admin language whose LinkTopID is 0.
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append(Common.WhereLanguage("LinkLanguage", MyLanguages.AdminGet()));
            sbWhere.Append(DBAccess.WhereIntEquals("LinkTopID", 0));

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            sb.AppendFormat("<option value=\"{0}\" >{1}</option>", "0", "--请选择--");
            foreach (ModelSysLink mod in SysLink.List(sbWhere.ToString(), ""))
            {
                // The option text is the type label followed by an indent and the link text. For
                // example, type 1 with text "Home" shows "顶部导航链接", the indent, and then "Home". A
                // link with type 0 shows only the indent and the text. The value is LinkID.
                sb.AppendFormat("<option value=\"{2}\" {3}>{0}{1}</option>",
                    SelectTextLinkType(mod.LinkType),
                    UtilsControl.SelectSpace(1) + mod.LinkText,
                    mod.LinkID,
                    UtilsControl.Selected(mod.LinkID == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 类型,Select
        /// </summary>
        public static string SelectLinkType(string id, int val)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            sb.AppendFormat("<option value=\"{0}\" >{1}</option>", "0", "--请选择--");
            // Values run from 1 to 11, one above each array index, to match the val - 1 lookup in
            // SelectTextLinkType. The placeholder value "0" is the only number SelectTextLinkType
            // maps to an empty label.
            for (int i = 0; i < AdminLinkType.Length; i++) sb.AppendFormat("<option value=\"{0}\" {2}>{1}</option>", (i + 1), AdminLinkType[i], UtilsControl.Selected(i + 1 == val));
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 打开方式,Select
        /// </summary>
        public static string SelectTarget(string id, string val)
        {
            // value and textVal are parallel arrays: position i of one labels position i of the
            // other, so both must keep the same length and order.
            string[] value = new string[] { "_self", "_blank", "_parent", "_top" };
            string[] textVal = new string[] { "当前窗口", "新窗口", "父框架集", "整个窗口" };

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            for (int i = 0; i < value.Length; i++)
            {
                // There is no placeholder, and val is compared with the HTML target keyword, not
                // with the Chinese label.
                sb.AppendFormat("<option value=\"{0}\" {2}>{1}</option>", value[i], textVal[i], UtilsControl.Selected(value[i] == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// URL类型,Select
        /// </summary>
        public static string SelectUrlType(string id, string val)
        {
            // Parallel arrays again: each URL mode keyword at index i is shown with the
            // description at the same index.
            string[] value = new string[] { "aspx", "rewrite", "html", "html_aspx", "html_rewrite" };
            string[] textVal = new string[] { 
                "动态Aspx地址",
                "伪静态Html地址[需IIS_Rewrite支持]", 
                "整站静态Html地址[不包含搜索页]",
                "主页/详细页静态Html地址[列表页动态Aspx地址]",
                "主页/详细页静态Html地址[列表页伪静态Html地址,需IIS_Rewrite支持]"            
            };

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            for (int i = 0; i < value.Length; i++)
            {
                // Here the placeholders are ordered differently: {1} is the match result and {2}
                // is the label.
                sb.AppendFormat("<option value=\"{0}\" {1}>{2}</option>", value[i], UtilsControl.Selected(value[i] == val), textVal[i]);
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        #endregion
        #region 系统辅助管理
        /// <summary>
        /// 问卷调查父类编号,Select
        /// </summary>
        public static string SelectVoteTopID(string id, int val)
        {
            // Parent vote entries are rows in the admin language whose VoteTopID is 0.
            StringBuilder sbWhere = new StringBuilder();
            sbWhere.Append(Common.WhereLanguage("VoteLanguage", MyLanguages.AdminGet()));
            sbWhere.Append(DBAccess.WhereIntEquals("VoteTopID", 0));
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            sb.AppendFormat("<option value=\"{0}\" >{1}</option>", "0", "--请选择--");
            foreach (ModelSysVote mod in SysVote.List(sbWhere.ToString(), ""))
            {
                // Every vote name is shown one SelectSpace(1) step in, with VoteID as the value.
                sb.AppendFormat("<option value=\"{1}\" {2}>{0}</option>", UtilsControl.SelectSpace(1) + mod.VoteName, mod.VoteID, UtilsControl.Selected(mod.VoteID == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        #endregion

        #region 系统工具管理
        /// <summary>
        /// 采集方案编号,Select
        /// </summary>
        public static string SelectGatherID(string id, int val)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            sb.AppendFormat("<option value=\"{0}\" >{1}</option>", "0", "--请选择--");
            // All gather schemes are listed unfiltered, each shown indented by SelectSpace(1) with
            // GatherID as the value.
            foreach (ModelToolsGather mod in SysGather.List("", ""))
            {
                sb.AppendFormat("<option value=\"{1}\" {2}>{0}</option>", UtilsControl.SelectSpace(1) + mod.GatherName, mod.GatherID, UtilsControl.Selected(mod.GatherID == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        #endregion

        #region 系统商城订单
        /// <summary>
        /// 物流绑定,Select
        /// </summary>
        public static string SelectShopLogistics(string id, string val)
        {
            // The logistics name is both the value and the label, so the stored choice is the name
            // text. There is no placeholder.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            foreach (ModelShopLogistics mod in ShopLogistics.List("", ""))
            {
                sb.AppendFormat("<option value=\"{1}\" {2}>{0}</option>", mod.LogisticsName, mod.LogisticsName, UtilsControl.Selected(mod.LogisticsName == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 物流绑定,Select
        /// </summary>
        public static string SelectShopLogisticsSearch(string id, string val)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            // Unlike SelectShopLogistics, this version begins with an empty-valued "all" option,
            // so a search form can post an empty string to mean no logistics filter.
            sb.AppendFormat("<option value=\"{0}\" >{1}</option>", "", "--全部物流--");
            foreach (ModelShopLogistics mod in ShopLogistics.List("", ""))
            {
                sb.AppendFormat("<option value=\"{1}\" {2}>{0}</option>", mod.LogisticsName, mod.LogisticsName, UtilsControl.Selected(mod.LogisticsName == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 物流绑定,Select
        /// </summary>
        public static string SelectShopLogisticsID(string id, int val)
        {
            // Same rows as SelectShopLogistics, but the value is LogisticsID and the match is
            // against an int.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            foreach (ModelShopLogistics mod in ShopLogistics.List("", ""))
            {
                sb.AppendFormat("<option value=\"{1}\" {2}>{0}</option>", mod.LogisticsName, mod.LogisticsID, UtilsControl.Selected(mod.LogisticsID == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 支付方式绑定,Select
        /// </summary>
        public static string SelectShopPaymentID(string id, int val)
        {
            // Payment methods are listed with PaymentID as the value and no placeholder.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            foreach (ModelShopPayment mod in ShopPayment.List("", ""))
            {
                sb.AppendFormat("<option value=\"{1}\" {2}>{0}</option>", mod.PaymentName, mod.PaymentID, UtilsControl.Selected(mod.PaymentID == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 支付方式接口,Select
        /// </summary>
        public static string SelectPaymentInterface(string id, string val)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            // The placeholder is written as a literal, with an empty value.
            sb.Append("<option value=\"\">请选择</option>");
            foreach (string item in Copyright._PaymentInterface)
            {
                sb.AppendFormat("<option value=\"{0}\" {1}>{2}</option>", item, UtilsControl.Selected(item == val), item);
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 货币显示方式绑定,Select
        /// </summary>
        public static string SelectShopCurrencyID(string id, int val)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            // Currencies are listed with CurrencyID as the value and no placeholder.
            foreach (ModelShopCurrency mod in ShopCurrency.List("", ""))
            {
                sb.AppendFormat("<option value=\"{1}\" {2}>{0}</option>", mod.CurrencyName, mod.CurrencyID, UtilsControl.Selected(mod.CurrencyID == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 国家绑定,Select
        /// </summary>
        public static string SelectCountryID(string id, int val)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            // Countries are listed with CountryID as the value. SelectCountry below lists the same
            // rows but uses the name as the value.
            foreach (ModelShopCountry mod in ShopCountry.List("", ""))
            {
                sb.AppendFormat("<option value=\"{1}\" {2}>{0}</option>", mod.CountryName, mod.CountryID, UtilsControl.Selected(mod.CountryID == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 国家绑定,Select
        /// </summary>
        public static string SelectCountry(string id, string val)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            foreach (ModelShopCountry mod in ShopCountry.List("", ""))
            {
                // The country name is both value and label, and val is compared against the name.
                sb.AppendFormat("<option value=\"{1}\" {2}>{0}</option>", mod.CountryName, mod.CountryName, UtilsControl.Selected(mod.CountryName == val));
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 订单状态,Select
        /// </summary>
        public static string SelectIndentState(string id, int val)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            int i = 1;
            foreach (string item in Copyright._IndentState)
            {
                sb.AppendFormat("<option value=\"{1}\" {2}>{0}</option>", item, i, UtilsControl.Selected(i == val));
                i++;
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        /// <summary>
        /// 订单查询,Select
        /// </summary>
        public static string SelectIndentSearch(string id, string val)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<select id=\"{0}\" name=\"{0}\" class=\"selectsearch\" >", id);
            // "0" is reserved for the all-orders option, so it never collides with a state number,
            // which always starts at 1.
            sb.AppendFormat("<option value=\"{0}\" >{1}</option>", "0", "--全部订单--");

            int i = 1;
            foreach (string item in Copyright._IndentState)
            {
                // val is a string here, so the counter is converted before comparing. For example,
                // val "2" matches the second state, while "0" or an empty string matches none.
                sb.AppendFormat("<option value=\"{1}\" {2}>{0}</option>", item, i, UtilsControl.Selected(i.ToString() == val));
                i++;
            }
            sb.Append("</select>");
            return sb.ToString();
        }
        #endregion

        #region Admin表单InputHTML
        /// <summary>
        /// Div
        /// </summary>
        /// <param name="id">Div编号</param>
        /// <param name="html">Div内的html</param>
        /// <param name="classname">class</param>
        public static string Div(string id, string html, string classname)
        {
            // Attributes are single-quoted, and html is inserted unchanged. For example,
            // Div("box", "<p>x</p>", "panel") gives <div id='box' class='panel' ><p>x</p></div>.
            return string.Format("<div id='{0}' class='{1}' >{2}</div>", id, classname, html);
        }
        /// <summary>
        /// 隐藏域,Hidden
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="val">值</param>
        public static string Hide(string id, object val)
        {
            // Writes two elements: a hidden input whose id and name are id plus "Hidden", and an
            // empty div that takes the plain id. For example, Hide("Price", 5) gives the input
            // "PriceHidden" with value "5" and the div "Price". val is written with its ToString
            // form.
            return string.Format("<input type=\"hidden\" id=\"{0}Hidden\" name=\"{0}Hidden\" value=\"{1}\" /><div id=\"{0}\"></div>", id, val);
        }
        /// <summary>
        /// 隐藏域,hidden
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="val">值</param>
        /// <param name="attr">扩展属性[key1#*#val1|key2#*#val2]</param>
        public static string Hidden(string id, object val, string attr)
        {
            // Unlike Hide, the input takes the plain id, and attr is written into a custom attr
            // attribute exactly as given.
            return string.Format("<input type=\"hidden\" id=\"{0}\" name=\"{0}\" value=\"{1}\" attr=\"{2}\" />", id, val, attr);
        }
        /// <summary>
        /// 文本框,text
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="val">值</param>
        /// <param name="className">class属性</param>
        /// <param name="maxLength">最大输入长度</param>
        /// <param name="attr">扩展属性[key1#*#val1|key2#*#val2]</param>
        public static string Text(string id, string val, string className, int maxLength, string attr)
        {
            // The tag is built in pieces: id and name, value, class, optional maxlength, attr,
            // then the closing "/>". Each piece ends with a space so the attributes stay
            // separated.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<input type=\"text\" id=\"{0}\" name=\"{0}\" ", id);
            // val is HTML-encoded before it is placed in the value attribute, so quotes and angle
            // brackets in stored text display as typed. UtilsString.BuilderAfter receives the
            // format and the encoded text.
            sb.Append(UtilsString.BuilderAfter("value=\"{0}\" ", System.Web.HttpUtility.HtmlEncode(val)));  //value=""
            // The class always includes "inputtext", with className appended after it.
            sb.AppendFormat("class=\"inputtext {0}\" ", className);     //class=""
            // maxlength is written only for a positive length. For example, 50 gives
            // maxlength="50", and 0 or a negative number leaves the attribute out.
            sb.AppendFormat(maxLength > 0 ? string.Format("maxlength=\"{0}\" ", maxLength) : string.Empty);  //maxlength=""
            sb.Append(UtilsString.BuilderAfter("attr=\"{0}\" ", attr));  //attr=""
            sb.Append("/>");
            return sb.ToString();
        }
        /// <summary>
        /// 文本框,password
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="className">class属性</param>
        /// <param name="maxLength">最大输入长度</param>
        /// <param name="attr">扩展属性[key1#*#val1|key2#*#val2]</param>
        public static string TextPwd(string id, string className, int maxLength, string attr)
        {
            StringBuilder sb = new StringBuilder();
            // A password box never receives a value, so an edit form always shows it empty.
            sb.AppendFormat("<input type=\"password\" id=\"{0}\" name=\"{0}\" ", id);
            sb.AppendFormat("class=\"inputtext {0}\" ", className);     //class=""
            // Unlike Text, maxlength is written unconditionally, so 0 produces maxlength="0".
            sb.AppendFormat("maxlength=\"{0}\" ", maxLength);  //maxlength=""
            sb.Append(UtilsString.BuilderAfter("attr=\"{0}\" ", attr));  //attr=""
            sb.Append("/>");
            return sb.ToString();
        }
        /// <summary>
        /// 文本框,textarea
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="val">文本值</param>
        /// <param name="className">样式类</param>
        /// <param name="attr">扩展属性</param>
        public static string TextArea(string id, string val, string className, string attr)
        {
            StringBuilder sb = new StringBuilder();
            // The row count is fixed at 20, and the class always starts with "inputtextarea".
            sb.AppendFormat("<textarea id=\"{0}\" name=\"{0}\" rows=\"20\" ", id);
            sb.AppendFormat("class=\"inputtextarea {0}\" ", className);
            sb.Append(UtilsString.BuilderAfter("attr=\"{0}\" ", attr));  //attr=""
            // The content is HTML-encoded, so markup in val shows as text, and a literal closing
            // textarea tag inside val cannot end the element early.
            sb.AppendFormat(">{0}</textarea>", System.Web.HttpUtility.HtmlEncode(val));
            return sb.ToString();
        }
        /// <summary>
        /// 文本框,textareaEdit
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="val">文本值</param>
        /// <param name="className">样式类</param> 
        /// <param name="edit">编辑</param>
        public static string TextAreaEdit(string id, string val, string className, string edit)
        {
            StringBuilder sb = new StringBuilder();
            // The textarea and the edit markup are wrapped together in a div with the class
            // inputtextareaedit.
            sb.Append("<div class='inputtextareaedit' >");
            sb.AppendFormat("<textarea id=\"{0}\" name=\"{0}\" rows=\"20\" ", id);
            sb.AppendFormat("class=\"{0}\" >", className);
            sb.AppendFormat("{0}</textarea>", System.Web.HttpUtility.HtmlEncode(val));
            sb.Append("<br />");
            // edit is appended unchanged after a line break, below the textarea.
            sb.AppendFormat("{0}", edit);
            sb.Append("</div>");
            return sb.ToString();
        }
        /// <summary>
        /// 文本框, Editor
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="val">文本值</param>
        /// <param name="istools">是否使用编辑工具栏</param>
        public static string TextEditor(string id, string val, bool istools)
        {
            StringBuilder sb = new StringBuilder();
            // The field posted under id is this hidden input, and it starts with an empty value.
            // The class myEditor marks it for page script.
            sb.AppendFormat("<input type=\"hidden\" id=\"{0}\" class=\"myEditor\" name=\"{0}\" value=\"\" />", id);
            // The initial content goes raw into a hidden div named myEditorValue plus id. The
            // ready handler below reads it back from there.
            sb.AppendFormat("<div id=\"myEditorValue{0}\" style='display:none;' >{1}</div>", id, val);
            if (istools)
            {
                sb.Append("<div class=\"myEditorHead\" >");

                // When istools is set, five option checkboxes are added, named id plus a suffix
                // such as "EditorRemark". Each has the value "true", and the browser posts it only
                // when it is checked.
                sb.AppendFormat("<label for='{0}EditorRemark' ><input type='checkbox' id='{0}EditorRemark' name='{0}EditorRemark' value='true' />截取头200字摘要</label>", id);
                sb.AppendFormat("<label for='{0}EditorStyle' ><input type='checkbox' id='{0}EditorStyle' name='{0}EditorStyle' value='true' />过滤样式</label>", id);
                sb.AppendFormat("<label for='{0}EditorA' ><input type='checkbox' id='{0}EditorA' name='{0}EditorA' value='true' />过滤外链</label>", id);
                sb.AppendFormat("<label for='{0}EditorImageDown' ><input type='checkbox' id='{0}EditorImageDown' name='{0}EditorImageDown' value='true'  />下载图片至本地</label>", id);
                sb.AppendFormat("<label for='{0}EditorImage' ><input type='checkbox' id='{0}EditorImage' name='{0}EditorImage' value='true' />提取封面图片</label>", id);

                sb.Append("</div>");
            }
            // The editor is mounted into this div, whose id is myEditor plus id. The render call
            // below must use the same name.
            sb.AppendFormat("<div id=\"myEditor{0}\" style=\"width:600px; height:400px;\" ></div>", id);

            sb.Append("<script type=\"text/javascript\">");
            // The editor object is stored in a page-level variable named ue.
            sb.Append("var ue = new baidu.editor.ui.Editor();");
            sb.AppendFormat("ue.render('myEditor{0}'); ", id);
            // The content is copied in only after the editor reports it is ready, by taking the
            // hidden div's inner HTML with jQuery.
            sb.Append("ue.ready(function () { ue.setContent($(\"#myEditorValue" + id + "\").html()); }); ");
            sb.Append("</script>");
            return sb.ToString();
        }
        /// <summary>
        /// 文本框,Date
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="val">文本值</param>
        /// <param name="isLongTime">是否使用时分秒</param>
        public static string TextDate(string id, string val, bool isLongTime)
        {
            // An empty val is replaced by the current time, formatted by DateTime.ToString in the
            // server's current culture.
            if (val == string.Empty) val = System.DateTime.Now.ToString();
            // For date-only fields the value is parsed and rewritten as yyyy-MM-dd. A val that
            // DateTime.Parse cannot read throws FormatException. When isLongTime is true the value
            // is written exactly as given.
            if (!isLongTime) val = System.DateTime.Parse(val).ToString("yyyy-MM-dd");

            StringBuilder sb = new StringBuilder();
            // The input is readonly, so the calendar is the only way to change it, and readonly
            // fields are still posted. The class is "date input_date" for full timestamps and
            // "date input_dateshort" for dates only.
            sb.AppendFormat("<input type=\"text\" id=\"{0}\" name=\"{0}\" value=\"{1}\" class=\"date {2}\" readonly=\"readonly\" />",
                id, val, isLongTime ? "input_date" : "input_dateshort");

            sb.Append("<script type=\"text/javascript\">");
            sb.Append("Calendar.setup({");
            sb.Append("weekNumbers: true,");
            // inputField and trigger both name the same input id, so that one element is both the
            // calendar's target and its trigger.
            sb.AppendFormat("inputField: \"{0}\",", id);
            sb.AppendFormat("trigger: \"{0}\",", id);
            // %Y-%m-%d mirrors the server-side yyyy-MM-dd format, so a picked date has the same
            // shape as the prefilled one.
            sb.AppendFormat("dateFormat: \"{0}\",", isLongTime ? "%Y-%m-%d %H:%M:%S" : "%Y-%m-%d");
            // showTime is sent as true for both the long and the short mode.
            sb.Append("showTime: true,");
            sb.Append("minuteStep: 1,");
            sb.Append("onSelect: function () { this.hide(); }");
            sb.Append("});");
            sb.Append("</script>");
            return sb.ToString();
        }
        /// <summary>
        /// 文本框,Color
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="val">文本值</param>
        public static string TextColor(string id, string val, string title)
        {
            StringBuilder sb = new StringBuilder();
            // The colour code is kept in a hidden input named id.
            sb.AppendFormat("<input type=\"hidden\" id=\"{0}\" name=\"{0}\" value=\"{1}\" />", id, val);
            // The swatch link passes both id and title to the colorpicker script function, and a
            // span named "Color" plus id is added after it.
            sb.AppendFormat("<a id='ColorShow{0}' class='inputcolor' href=\"javascript:colorpicker('{0}','{1}')\" >&nbsp;</a>", id, title);
            sb.AppendFormat("<span id='Color{0}' style='position:absolute;' ></span>", id);
            sb.Append("<script type=\"text/javascript\">");
            // title is treated as the id of another element, whose whole style attribute is
            // replaced with the colour. For example, TextColor("TitleColor", "#ff0000", "Title")
            // sets the style of #Title to color:#ff0000.
            sb.AppendFormat("$(\"#{0}\" ).attr(\"style\", 'color:{1}');", title, val);
            sb.Append("</script>");
            return sb.ToString();
        }
        /// <summary>
        /// SWFUpload图片上传.
        /// </summary>
        /// <param name="id">编号</param>
        public static string Image(string id, string val)
        {
            StringBuilder sb = new StringBuilder();
            // The image path lives in a hidden input with the class swfupload. The Domain
            // companion input carries ConfigBase.UpfilesDomain() for building the full address.
            sb.AppendFormat("<input type=\"hidden\" id=\"{0}\" name=\"{0}\" value=\"{1}\" class='swfupload' />", id, val);
            sb.AppendFormat("<input type=\"hidden\" id=\"{0}Domain\" name=\"{0}Domain\" value=\"{1}\" />", id, ConfigBase.UpfilesDomain());
            // The upload page runs in an iframe and receives only id in its query string, so it
            // finds the hidden fields by that id. The divimage plus id div follows.
            sb.AppendFormat("<iframe id='iframe{0}' class='iframeswfupload' src='plugs/swfupload/image.aspx?id={0}' frameborder=\"0\" scrolling=\"no\" ></iframe>", id, val);
            sb.AppendFormat("<div id='divimage{0}' class='divimage' ></div>", id);
            return sb.ToString();
        }
        /// <summary>
        /// SWFUpload图片批量上传.
        /// </summary>
        /// <param name="id">编号</param>
        public static string Images(string id, string val, int index)
        {
            StringBuilder sb = new StringBuilder();
            // The batch variant uses the class swfuploads and the images.aspx page.
            sb.AppendFormat("<input type=\"hidden\" id=\"{0}\" name=\"{0}\" value=\"{1}\" class='swfuploads' />", id, val);
            sb.AppendFormat("<input type=\"hidden\" id=\"{0}Domain\" name=\"{0}Domain\" value=\"{1}\" />", id, ConfigBase.UpfilesDomain());
            // An extra hidden input, id plus "Index", carries the index argument.
            sb.AppendFormat("<input type=\"hidden\" id=\"{0}Index\" name=\"{0}Index\" value=\"{1}\" />", id, index);
            sb.AppendFormat("<iframe id='iframe{0}' class='iframeswfupload' src='plugs/swfupload/images.aspx?id={0}' frameborder=\"0\" scrolling=\"no\" ></iframe>", id, val);
            sb.AppendFormat("<div id='divimages{0}' class='divimages' ></div>", id);
            return sb.ToString();
        }
        /// <summary>
        /// 文本框+选择按钮 Button
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="val">文本值</param>
        public static string SelectsInput(string id, string val)
        {
            StringBuilder sb = new StringBuilder();
            // A visible text box with the fixed class "inputtext w400" holds val unencoded. The
            // button beside it calls CmsData.Selects.Open with the same id.
            sb.AppendFormat("<input type=\"text\" id=\"{0}\" name=\"{0}\" value=\"{1}\" class=\"inputtext w400\" />", id, val);
            sb.AppendFormat("<input type=\"button\" class=\"btnselects\" value=\" 选 择 \" onclick=\"CmsData.Selects.Open('{0}')\" />", id);
            return sb.ToString();
        }
        /// <summary>
        /// 文本框 Div
        /// </summary>
        /// <param name="id">编号</param>
        /// <param name="val">文本值</param>
        public static string SelectsDiv(string id, string val)
        {
            StringBuilder sb = new StringBuilder();
            // The same picker as SelectsInput, but the value is hidden and a div named id plus
            // "Show" is added.
            sb.AppendFormat("<input type=\"hidden\" id=\"{0}\" name=\"{0}\" value=\"{1}\" />", id, val);
            sb.AppendFormat("<input type=\"button\" class=\"btnselects\" value=\" 选 择 \" onclick=\"CmsData.Selects.Open('{0}')\" />", id);
            sb.AppendFormat("<div id=\"{0}Show\" class=\"divhidden\" ></div>", id);

            // CmsData.Selects.Success is called inline, after the hidden input and the Show div
            // have been written. The script runs as the page is parsed, so those elements already
            // exist when it runs.
            sb.Append("<script type=\"text/javascript\">");
            sb.AppendFormat("CmsData.Selects.Success('{0}');", id);
            sb.Append("</script>");
            return sb.ToString();
        }
        /// <summary>
        /// Radio,单选(true,false)
        /// </summary>
        /// <param name="id">编码</param>
        /// <param name="val">值</param>
        public static string Radio(string id, string val)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class='inputradio' >");
            // A bool formats as "True" or "False", so for id "IsShow" the radios get the ids
            // "IsShowTrue" and "IsShowFalse" and the values "True" and "False". val is lowercased
            // before it is compared with "true", so val must not be null.
            sb.AppendFormat("<label for='{0}{1}' ><input type='radio' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, true, UtilsControl.Checked("true", val.ToLower()), "是");
            // Both radios share the name id, so exactly one value posts. The second option is
            // compared with "false".
            sb.AppendFormat("<label for='{0}{1}' ><input type='radio' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, false, UtilsControl.Checked("false", val.ToLower()), "否");
            sb.Append("</div>");
            return sb.ToString();
        }
        /// <summary>
        /// Radio,单选(是否开启)
        /// </summary>
        /// <param name="id">编码</param>
        /// <param name="val">值</param>
        public static string RadioOpen(string id, bool val)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class='inputradio' >");
            // A bool val becomes "true" or "false" through ToString().ToLower(), so true checks
            // "开启" and false checks "关闭".
            sb.AppendFormat("<label for='{0}{1}' ><input type='radio' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, true, UtilsControl.Checked("true", val.ToString().ToLower()), "开启");
            sb.AppendFormat("<label for='{0}{1}' ><input type='radio' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, false, UtilsControl.Checked("false", val.ToString().ToLower()), "关闭");
            sb.Append("</div>");
            return sb.ToString();
        }
        /// <summary>
        /// Radio-单选(发送模式),AspNet,Jmail
        /// </summary>
        /// <param name="id">编码</param>
        /// <param name="val">值</param>
        public static string RadioSendMode(string id, bool val)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class='inputradio' >");
            // true selects the Asp.Net option and false selects the other option. The posted value
            // is "True" or "False".
            sb.AppendFormat("<label for='{0}{1}' ><input type='radio' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, true, UtilsControl.Checked("true", val.ToString().ToLower()), "Asp.Net");
            sb.AppendFormat("<label for='{0}{1}' ><input type='radio' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, false, UtilsControl.Checked("false", val.ToString().ToLower()), "Jmail");
            sb.Append("</div>");
            return sb.ToString();
        }
        /// <summary>
        /// Radio-单选(计算方式),(产品金额 + 运费) * 折扣 / 100
        /// </summary>
        /// <param name="id">编码</param>
        /// <param name="val">值</param>
        public static string RadioComputeMode(string id, bool val)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class='inputradio' >");
            // The labels give two formulas. With an amount of 200, freight of 20 and a discount of
            // 90, the first gives (200 + 20) * 90 / 100 = 198, and the second gives 200 * 90 / 100
            // + 20 = 200. val true checks the first label.
            sb.AppendFormat("<label for='{0}{1}' ><input type='radio' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, true, UtilsControl.Checked("true", val.ToString().ToLower()), "(产品金额 + 运费) * 折扣 / 100");
            sb.AppendFormat("<label for='{0}{1}' ><input type='radio' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, false, UtilsControl.Checked("false", val.ToString().ToLower()), "(产品金额 * 折扣 / 100) + 运费");
            sb.Append("</div>");

            return sb.ToString();
        }
        /// <summary>
        /// Radio-单选(运费统计)
        /// </summary>
        /// <param name="id">编码</param>
        /// <param name="val">值</param>
        public static string RadioCostGather(string id, bool val)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class='inputradio' >");
            // true labels a freight counted once, and false labels freight counted per product
            // item.
            sb.AppendFormat("<label for='{0}{1}' ><input type='radio' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, true, UtilsControl.Checked("true", val.ToString().ToLower()), "只计一次");
            sb.AppendFormat("<label for='{0}{1}' ><input type='radio' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, false, UtilsControl.Checked("false", val.ToString().ToLower()), "按产品件数");
            sb.Append("</div>");
            return sb.ToString();
        }
        /// <summary>
        /// Radio-单选(统计方式),Money,Number
        /// </summary>
        /// <param name="id">编码</param>
        /// <param name="val">值</param>
        public static string RadioCostRebateMethod(string id, bool val)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class='inputradio' >");
            // true means the amount-based method and false the quantity-based one, with the posted
            // value "True" or "False".
            sb.AppendFormat("<label for='{0}{1}' ><input type='radio' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, true, UtilsControl.Checked("true", val.ToString().ToLower()), "金额");
            sb.AppendFormat("<label for='{0}{1}' ><input type='radio' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, false, UtilsControl.Checked("false", val.ToString().ToLower()), "数量");
            sb.Append("</div>");
            return sb.ToString();
        }
        /// <summary>
        /// Radio-单选(统计方式),Money,Number
        /// </summary>
        /// <param name="id">编码</param>
        /// <param name="val">值</param>
        public static string RadioDiscountRebateMethod(string id, bool val)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class='inputradio' >");
            // The same two labels as RadioCostRebateMethod, used for the discount setting.
            sb.AppendFormat("<label for='{0}{1}' ><input type='radio' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, true, UtilsControl.Checked("true", val.ToString().ToLower()), "金额");
            sb.AppendFormat("<label for='{0}{1}' ><input type='radio' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, false, UtilsControl.Checked("false", val.ToString().ToLower()), "数量");
            sb.Append("</div>");
            return sb.ToString();
        }
        /// <summary>
        /// Checkbox,复选
        /// </summary>
        /// <param name="id">编码</param>
        /// <param name="text">文本</param>
        /// <param name="val">值</param>
        public static string Checkbox(string id, string text, bool val)
        {
            // A single checkbox whose value is always "true". When it is unchecked nothing is
            // posted under id.
            return string.Format("<label for='{0}' ><input type='checkbox' id='{0}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, "true", UtilsControl.Checked(val), text);
        }
        /// <summary>
        /// Checkbox,复选[热门推荐]
        /// </summary>
        public static string CheckboxHot(string id, string val)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class='inputcheckbox' >");
            // Nine checkboxes numbered 1 to 9 share the name id, so every checked number posts
            // under that one name.
            for (int i = 1; i < 10; i++)
            {
                // The whole val is passed to UtilsControl.Checked with each slot number. For
                // example, slot 4 is tested as Checked("4", val).
                sb.AppendFormat("<label for='{0}{1}' ><input type='checkbox' id='{0}{1}' name='{0}' value='{1}' {2} /><span>推荐{1}</span></label>", id, i, UtilsControl.Checked(i.ToString(), val));
            }
            sb.Append("</div>");
            return sb.ToString();
        }
        /// <summary>
        /// Checkbox,复选[发送设置]
        /// </summary>
        public static string CheckBoxSendConfig(string id, string val)
        {
            // text and value are parallel arrays: each event key posts as the checkbox value and
            // shows the label at the same index.
            string[] text = new string[] { "新订单生成", "订单支付成功", "在线留言" };
            string[] value = new string[] { "shopindentnew", "shopindentsuccess", "onlinemessage" };
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class='inputcheckbox' >");
            for (int i = 0; i < text.Length; i++)
            {
                // The ids combine id and the key, for example id "Send" gives "Sendonlinemessage".
                // Each label also carries the class inputcheckbox.
                sb.AppendFormat("<label class='inputcheckbox' for='{0}{1}' ><input type='checkbox' id='{0}{1}' name='{0}' value='{1}' {2} /><span>{3}</span></label>", id, value[i], UtilsControl.Checked(value[i], val), text[i]);
            }
            sb.Append("</div>");
            return sb.ToString();
        }
        /// <summary>
        /// CheckBox,选择站点语言[LanguageCheckBox]
        /// </summary>
        public static string CheckBoxLanguage(string id)
        {
            StringBuilder sb = new StringBuilder();
            // Every language returned by SysLanguage.List is rendered already checked, with Key as
            // the value and Value as the label. No outer div is added.
            foreach (ModelKey mod in SysLanguage.List(""))
            {
                sb.AppendFormat("<label for='{0}{1}' ><input type='checkbox' id='{0}{1}' name='{0}' value='{1}' checked='checked' /><span>{2}</span></label>", id, mod.Key, mod.Value);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Input,按钮Blue[postData,web]
        /// </summary>
        public static string Btn(string id, string val, string classname, string click)
        {
            StringBuilder sb = new StringBuilder();
            // click is written into onclick as given, and classname is added after "btn".
            sb.AppendFormat("<button id=\"{0}\" class=\"btn {1}\" onclick=\"{2}\" >", id, classname, click);
            // The icon element is written with an empty class.
            sb.AppendFormat("<i class=\"{0}\" ></i>", "");
            sb.Append(val);
            sb.Append("</button>");
            return sb.ToString();
        }
        /// <summary>
        /// 操作描述,label
        /// </summary>
        /// <param name="submit">操作结果</param>
        /// <param name="success">成功消息</param>
        /// <param name="error">失败消息</param>
        public static string SubmitMessage(bool submit, string success, string error, string href)
        {
            // Returns a JavaScript object literal with single quotes and unquoted keys, not strict
            // JSON. For example, (true, "Saved", "Failed", "list.aspx") gives
            // {result:'success',href:'list.aspx',msg:'Saved'}.
            if (submit) return "{result:'success',href:'" + href + "',msg:'" + success + "'}";
            // On failure href is always empty, whatever was passed in.
            return "{result:'error',href:'',msg:'" + error + "'}";
        }
        /// <summary>
        /// 操作描述,label
        /// </summary>
        /// <param name="submit">操作结果</param>
        /// <param name="success">成功消息</param>
        /// <param name="error">失败消息</param>
        public static string SubmitMessage(bool submit, string success, string error)
        {
            // Without an href argument, the success result also carries an empty href.
            if (submit) return "{result:'success',href:'',msg:'" + success + "'}";
            return "{result:'error',href:'',msg:'" + error + "'}";
        }
        #endregion

    }
}
