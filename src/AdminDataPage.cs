/*
 * Builds and writes a complete admin HTML page for the data type named by the "type" query value,
 * using a matching page element from a cached XML config. Page_Load reads query values into
 * fields, calls NodeInit to pick the config node, then writes the head, extra CSS/JS from Style,
 * and a body shaped by the node's "page" attribute. For "list" pages, Tools fills the toolbar from
 * the node's "tool", "option" and "search" attributes plus links chosen by type. All output goes
 * into one shared StringBuilder and is sent with a single write, so the helpers must run in
 * document order.
 */
namespace peldarel.start
{
    #region 引用命名
    using System;
    using System.Web;
    using System.Linq;
    using System.Text;
    using peldarel.start.DAL;
    #endregion

    /// <summary>
    /// 通用数据管理
    /// </summary>
    public class AdminDataPage : AdminIsLogin
    {

        #region 变量
        /// <summary>
        /// 缓存变量
        /// </summary>
        protected System.Xml.XmlNode node = null;
        /// <summary>
        /// Menu record loaded from the "menuid" query value. Tools reads its name, module type and
        /// MenuModuleShow to build links, so it must be set before Tools runs.
        /// </summary>
        protected ModelModuleMenu model_menu = null;

        /// <summary>
        /// Both ids come straight from the query string and are echoed into generated links and
        /// search controls. categoryid is the preselected value for the category search control.
        /// </summary>
        protected int menuid = 0;
        protected int categoryid = 0;

        /// <summary>
        /// 页面变量
        /// </summary>
        private string type = string.Empty;
        /// <summary>
        /// 文本构造器 
        /// </summary>
        protected StringBuilder builder = new StringBuilder();
        #endregion

        #region 生成Html
        /// <summary>
        /// Only the first GET does any work; on postback nothing is written. When "type" is empty
        /// the builder stays empty and an empty body is written.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                // type is kept in a field because NodeInit matches config nodes against it and
                // Tools branches on it.
                type = UtilsRequest.QueryString("type");
                model_menu = ModuleMenu.Entity(UtilsRequest.QueryInt("menuid"));

                menuid = UtilsRequest.QueryInt("menuid");
                categoryid = UtilsRequest.QueryInt("categoryid");
                if (type != string.Empty)
                {
                    // Must run before Style and Tools, which both read node. It resets node to
                    // null first, so a type with no matching config element leaves node null.
                    NodeInit();
                    builder.Append("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n");
                    builder.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n");
                    builder.Append("<head>\r\n");
                    builder.Append("<title>后台管理  000000000</title>\r\n");
                    builder.Append("<link href=\"style/css/common.css\" rel=\"stylesheet\" type=\"text/css\" />\r\n");
                    builder.Append("<script type=\"text/javascript\" src=\"style/js/jquery-1.8.2.min.js\"></script>\r\n");
                    builder.Append("<script type=\"text/javascript\" src=\"style/js/data.js\"></script>\r\n");
                    //生成附加CSS/JS
                    Style();

                    builder.Append("</head>\r\n");
                    builder.Append("<body>\r\n");
                    builder.Append("<div id=\"Data\">\r\n");
                    // Only "list" gets the toolbar, list and pager containers. Any other page
                    // value produces just the shared form and message containers below.
                    switch (UtilsData.XmlAttrText(node, "page"))
                    {
                        case "list":
                            builder.Append("<div id=\"DataTools\">"); Tools(); builder.Append("</div>\r\n");
                            builder.Append("<div id=\"DataList\" ></div>\r\n");
                            builder.Append("<div id=\"DataPager\"></div>\r\n");
                            break;
                    }
                    // The empty form and the three message divs are emitted for every page type,
                    // including ones with no matching case above.
                    builder.Append("<form id=\"myformadu\" method=\"post\"></form>\r\n");
                    builder.Append("</div>\r\n");
                    builder.Append("<div id=\"MsgState\" class=\"message\" ></div>\r\n");
                    builder.Append("<div id=\"MsgSuccess\" class=\"message\"></div>\r\n");
                    builder.Append("<div id=\"MsgError\" class=\"message\"></div>\r\n");
                    builder.Append("</body>\r\n");
                    builder.Append("</html>\r\n");
                }
                // Sits outside the type check, so it also runs when nothing was built.
                UtilsRequest.Write(builder.ToString());
            }
        }
        /// <summary>
        /// 按钮工具
        /// </summary>
        private void Tools()
        {
            //添加按钮
            if (UtilsData.XmlAttrText(node, "tool") != string.Empty)
            {
                // The "tool" attribute is split into items. Only "add" is recognised here; it
                // renders a button calling CmsData.DataEdit with an empty first argument and 0,
                // and other items are ignored.
                string[] items = UtilsString.Split(UtilsData.XmlAttrText(node, "tool"));
                for (int i = 0; i < items.Length; i++)
                {
                    string item = items[i];
                    switch (item)
                    {
                        case "add":
                            builder.Append(MyControls.Btn("BtnAdd", "添 加", "btnadd", "CmsData.DataEdit('', 0);")); break;
                    }
                }
            }
            //按钮栏目工具（增删改查）
            switch (type)
            {
                case "category":
                    // These types link to the data page of the menu's own module type, labelled
                    // with the menu name.
                    builder.AppendFormat("<a class=\"btn btnadd\" href='datapage.aspx?type={0}&menuid={1}' >{2}</a>", model_menu.MenuModuleType, menuid, model_menu.MenuName); break;
                case "brand":
                    builder.AppendFormat("<a class=\"btn btnadd\" href='datapage.aspx?type={0}&menuid={1}' >{2}</a>", model_menu.MenuModuleType, menuid, model_menu.MenuName); break;
                case "syscategory":
                    builder.AppendFormat("<a class=\"btn btnadd\" href='datapage.aspx?type={0}&menuid={1}' >{2}</a>", model_menu.MenuModuleType, menuid, model_menu.MenuName); break;
                case "hr":
                    // "hr" links to the "hrbio" type with a fixed label, keeping the current
                    // menuid.
                    builder.AppendFormat("<a class=\"btn btnadd\" href='datapage.aspx?type={0}&menuid={1}' >{2}</a>", "hrbio", menuid, " 投递简历 "); break;
                case "hrbio":
                    builder.AppendFormat("<a class=\"btn btnadd\" href='datapage.aspx?type={0}&menuid={1}' >{2}</a>", model_menu.MenuModuleType, menuid, model_menu.MenuName); break;
                case "product":
                case "article":
                case "news":
                case "file":
                    // For content types, each extra link appears only when UtilsString.IndexOf
                    // finds the named field in MenuModuleShow. Example: if it holds "CategoryID"
                    // and "Color", two links appear: type=category, and type=syscategory with
                    // key=color.
                    if (UtilsString.IndexOf(model_menu.MenuModuleShow, "CategoryID")) builder.AppendFormat("<a class=\"btn btnadd\" href='datapage.aspx?type={0}&menuid={1}' >{2}</a>", "category", menuid, " 栏目分类 ");
                    if (UtilsString.IndexOf(model_menu.MenuModuleShow, "BrandID")) builder.AppendFormat("<a class=\"btn btnadd\" href='datapage.aspx?type={0}&menuid={1}' >{2}</a>", "brand", menuid, " 品牌分类 ");
                    if (UtilsString.IndexOf(model_menu.MenuModuleShow, "Size")) builder.AppendFormat("<a class=\"btn btnadd\" href='datapage.aspx?type={0}&menuid={1}&key={2}' >{3}</a>", "syscategory", menuid, "size", " 产品尺码 ");
                    if (UtilsString.IndexOf(model_menu.MenuModuleShow, "Color")) builder.AppendFormat("<a class=\"btn btnadd\" href='datapage.aspx?type={0}&menuid={1}&key={2}' >{3}</a>", "syscategory", menuid, "color", " 产品颜色 "); break;
                case "gather":
                    // Both gather buttons call CmsData.DataInfo with an id of 0. The gatherinfo
                    // case adds a link back to the gather list before them.
                    builder.Append("<a class=\"btn btnadd\" href=\"javascript:CmsData.DataInfo('gathertest',0);\" >采集测试</a>");
                    builder.Append("<a class=\"btn btnadd\" href=\"javascript:CmsData.DataInfo('gatherexe',0);\" >开始采集</a>"); break;
                case "gatherinfo":
                    builder.AppendFormat("<a class=\"btn btnadd\" href='datapage.aspx?type=gather' >返回上一级</a>", type);
                    builder.Append("<a class=\"btn btnadd\" href=\"javascript:CmsData.DataInfo('gathertest',0);\" >采集测试</a>");
                    builder.Append("<a class=\"btn btnadd\" href=\"javascript:CmsData.DataInfo('gatherexe',0);\" >开始采集</a>"); break;
            }

            //批量操作
            if (UtilsData.XmlAttrText(node, "option") != string.Empty)
            {
                // The batch select starts with an empty-valued placeholder, so running it with no
                // choice sends an empty action. The remaining options follow the order of the
                // node's "option" attribute.
                builder.AppendFormat("<select id=\"{0}\" name=\"{0}\" >", "SelectTools");
                builder.AppendFormat("<option value=\"{0}\" >{1}</option>", "", "批量操作");
                string[] items = UtilsString.Split(UtilsData.XmlAttrText(node, "option"));
                for (int i = 0; i < items.Length; i++)
                {
                    string item = items[i];
                    switch (item)
                    {
                        case "sort"://排序
                            builder.Append("<option value=\"sort\" >├─&nbsp;排序选中</option>"); break;
                        case "delete"://删除
                            builder.Append("<option value=\"delete\" >├─&nbsp;删除选中</option>"); break;
                        case "show"://显示
                            builder.Append("<option value=\"show\" >├─&nbsp;设为显示</option>"); break;
                        case "hide"://隐藏
                            builder.Append("<option value=\"hide\" >├─&nbsp;隐藏数据</option>"); break;
                        // "answer" and "question" reuse the "show" and "hide" action values with
                        // different labels, so the same batch actions serve them.
                        case "answer": builder.Append("<option value=\"show\" >├─&nbsp;标记已处理</option>"); break;
                        case "question": builder.Append("<option value=\"hide\" >├─&nbsp;标记未处理</option>"); break;

                    }
                }
                builder.Append("</select>");
                builder.AppendFormat("<input name=\"\" type=\"button\" class=\"btntools\" value=\"{0}\" onclick=\"CmsData.DataTools()\" />", " 执 行 ");
            }

            //搜索框
            if (UtilsData.XmlAttrText(node, "search") != string.Empty)
            {
                // Search controls appear in the order listed in the node's "search" attribute,
                // followed by one search button calling CmsData.DataList.
                builder.Append("<span id=\"DataSearch\" >");//搜索框
                string[] items = UtilsString.Split(UtilsData.XmlAttrText(node, "search"));
                for (int i = 0; i < items.Length; i++)
                {
                    string item = items[i];
                    switch (item)
                    {
                        case "hot":
                            // The hot filter appears only when the type's module columns include
                            // "Hot". Its current value comes from the "hot" query value.
                            if (UtilsString.IndexOf(ModuleMenu.GetModuleColumnsValue(type, model_menu), "Hot"))
                                builder.Append(MyControls.SelectHot("SearchHot", UtilsRequest.QueryInt("hot")));
                            break;
                        case "key":
                            switch (type)
                            {
                                case "syscategory":
                                    // On syscategory pages the key comes from the link that opened
                                    // the page (for example key=size from the product toolbar), so
                                    // it is carried in a hidden field instead of an editable box.
                                    // The query value is HTML-encoded before it is placed in the
                                    // attribute.
                                    builder.Append("<input type=\"hidden\" id=\"SearchKey\" value=\"" + HttpUtility.HtmlEncode(UtilsRequest.QueryString("key")) + "\" />");
                                    break;
                                default:
                                    builder.Append("<input type=\"text\" id=\"SearchKey\" maxlength=\"50\" value=\"" + HttpUtility.HtmlEncode(UtilsRequest.QueryString("key")) + "\" class=\"inputsearch w150\" />");
                                    break;
                            }
                            break;
                        case "categoryid":
                            switch (type)
                            {
                                case "news":
                                case "product":
                                    // The category filter depends on the type. Types not listed
                                    // get no control, even when "categoryid" is in the search
                                    // list.
                                    builder.Append(MyControls.SelectCategoryID("SearchCategoryID", categoryid, menuid));
                                    break;
                                case "syslink":
                                    builder.Append(MyControls.SelectLinkType("SearchCategoryID", categoryid));
                                    break;
                                case "shopindent":
                                    builder.Append(MyControls.SelectIndentSearch("SearchCategoryID", categoryid.ToString()));
                                    break;
                                case "hrinfo":
                                    // hrinfo keeps the current categoryid as a hidden value, so
                                    // searches stay within it without showing a selector.
                                    builder.Append(MyControls.Hidden("SearchCategoryID", categoryid, ""));
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "menuid":
                            switch (type)
                            {
                                // These types share one menu selector, narrowed by the third
                                // argument to one module group. model_menu.MenuID is the
                                // preselected value.
                                case "CategoryNewsIDS":
                                case "NewsIDS":
                                    builder.Append(MyControls.SelectMenuID("SearchMenuID", model_menu.MenuID, "新闻图片"));
                                    break;
                                case "CategoryFileIDS":
                                case "FileIDS":
                                case "Zip":
                                case "CategoryZip":
                                    builder.Append(MyControls.SelectMenuID("SearchMenuID", model_menu.MenuID, "文件下载"));
                                    break;
                                case "CategoryProductIDS":
                                case "ProductIDS":
                                    builder.Append(MyControls.SelectMenuID("SearchMenuID", model_menu.MenuID, "产品展示"));
                                    break;
                                default:
                                    break;
                            }
                            break;
                    }

                }
                // The search button is added once after all listed items, even when none of them
                // produced a control.
                builder.AppendFormat("<input name=\"\" type=\"button\" class=\"btnsearch\" value=\"{0}\" onclick=\"CmsData.DataList()\" />", " 搜 索 ");
                builder.Append("</span>");
            }
        }
        /// <summary>
        /// 加载额外样式表CSS/JS文件
        /// </summary>
        private void Style()
        {
            // Extra head entries come from the node's "style" attribute. An item containing ".css"
            // becomes a stylesheet link; otherwise one containing ".js" becomes a script tag;
            // anything else, such as "a.png", is skipped.
            if (UtilsData.XmlAttrText(node, "style") != string.Empty)
            {
                string[] StyleArr = UtilsString.Split(UtilsData.XmlAttrText(node, "style"));
                for (int i = 0; i < StyleArr.Length; i++)
                {
                    string item = StyleArr[i];
                    if (item.IndexOf(".css") > -1) builder.AppendFormat("<link rel=\"Stylesheet\" type=\"text/css\" href=\"{0}\" />\r\n", item);
                    else if (item.IndexOf(".js") > -1) builder.AppendFormat("<script type=\"text/javascript\" src=\"{0}\"></script>\r\n", item);
                }
            }
        }

        /// <summary>
        /// 生成XML节点
        /// </summary>
        public void NodeInit()
        {
            // The parsed config is shared across requests under the cache key "DataMaster". The
            // file is read and parsed only when that entry is missing, and its path is passed to
            // the cache with the document.
            System.Xml.XmlDocument doc = UtilsCache.Value("DataMaster") as System.Xml.XmlDocument;
            if (doc == null)
            {
                string filePath = UtilsRequest.MapPath("html/page.config");
                doc = new System.Xml.XmlDocument();
                doc.Load(filePath);
                UtilsCache.Add("DataMaster", doc, filePath, 1);
            }
            node = null;
            // Searches every page element under a pages element at any depth and keeps the first
            // whose "type" attribute equals type exactly. Elements without attributes or without
            // "type" are skipped.
            foreach (System.Xml.XmlNode item in doc.SelectNodes("//pages//page"))
            {
                if (item.Attributes != null && item.Attributes["type"] != null && item.Attributes["type"].Value == type)
                {
                    node = item;
                    break;
                }
            }
        }
        #endregion
    }
}
