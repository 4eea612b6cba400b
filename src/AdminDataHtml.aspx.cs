/*
 * Renders an admin HTML template chosen by the query string and expands its custom {cms:...} tags
 * into data-bound markup before writing it to the response. Page_Load reads the file and then
 * applies request-form substitution, info expansion, list expansion and whitespace cleanup, in
 * that order. An info block loads one record through Entity, and DataControl turns each
 * {cms:control .../} tag inside it into a form widget. A list block loads a table through List,
 * and DataColumns fills each {cms:column .../} tag once per row. The tag's type attribute picks
 * the data source; with the menu id, it also picks the column labels and visibility.
 */
namespace peldarel.start {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Data;
    using System.Collections;
    using System.Text.RegularExpressions;
    using peldarel.start;
    using peldarel.start.DAL;

    /// <summary>
    /// 模板自定义标签处理
    /// </summary>
    public class AdminDataHtml : AdminIsLogin {
        protected void Page_Load( object sender, EventArgs e )
        {
            // Rendering happens only on the first GET. A postback writes nothing from this
            // handler.
            if (!IsPostBack) {
                // Builds the template file path from two query values. For example, path=news and
                // type=edit resolve to MapPath("html/news/") followed by "edit.html".
                string path = UtilsRequest.MapPath("html/"+ UtilsRequest.QueryString("path") + "/") + UtilsRequest.QueryString("type") + ".html";
                string html = UtilsFile.HtmlCodeReader(path);
                // An empty read is treated as a missing template. The reply then shows the
                // resolved path after the error text, so the failing lookup is visible.
                if (html == string.Empty) {
                    html = "Error 404 ..." + path;
                } else {
                    // Form values are substituted first, so that tag attributes they fill in are
                    // already present when the info and list tags are parsed.
                    html = TagCommon.RequestForm(html);
                    // Info blocks are expanded before list blocks. Any {cms:list} left in an info
                    // block's output is therefore still expanded by the next step.
                    html = DataInfo(html);
                    html = DataList(html);
                    // Whitespace is cleared last, after all tags have been replaced, so it also
                    // applies to the generated widgets and rows.
                    html = Tag.ClearSpace(html);
                }
                UtilsRequest.Write(html);
            }
        }
        /// <summary>
        /// 数据列表
        /// </summary>
        private string DataList(string html) {
            // With the i and s options the match ignores case and lets the dot span newlines. The
            // lazy .+? stops at the first closing tag, so a list block ends at the nearest
            // {/cms:list} and list blocks cannot nest.
            MatchCollection mc = Regex.Matches(html, @"(?is)\{cms:list.+?(\{/cms:list\})");
            if (mc != null || mc.Count == 0) {
                string htmlcode = string.Empty;
                TagAttr tag;
                StringBuilder sb;
                string htmls;
                DataTable dt;
                foreach (Match m in mc) {
                    tag = new TagAttr();
                    // The whole matched block is handed to TagAttr. Its type, menuid, categoryid,
                    // hot, key and id fields then drive both the query in List and the column
                    // rendering in DataColumns.
                    tag.List(m.Value);
                    // Lookbehind and lookahead keep only the body between the opening tag and the
                    // closing tag. For example, {cms:list type="news"}<tr>..</tr>{/cms:list}
                    // yields <tr>..</tr>. The [^}]* part means the opening tag itself must not
                    // contain a closing brace.
                    htmlcode = UtilsRegex.RegexMatching(m.Value, @"(?is)(?<=\{cms:list[^}]*}).*?(?=\{/cms:list})");
                    sb = new StringBuilder();
                    // htmls is the per-row template taken from the body. DataColumns fills it once
                    // for each row, and the rows are collected in sb.
                    htmls = Tag.EachTag(htmlcode);
                    dt = List(tag);
                    // List returns null for a type it does not handle. The block then gets no rows
                    // but is still replaced below.
                    if (dt != null) {
                        foreach (DataRow dr in dt.Rows) {
                            sb.Append(DataColumns(htmls, dr, tag));
                        }
                    }
                    // String.Replace swaps every occurrence of this exact block text. Identical
                    // blocks are therefore all filled on the first pass, and later matches of the
                    // same text find nothing left to replace.
                    html = html.Replace(m.Value, Tag.EachHtml(htmlcode, sb));
                }
            }
            return html;
        }
        /// <summary>
        /// 数据详细
        /// </summary>
        private string DataInfo(string html) {
            // Same matching rule as for list blocks. Case is ignored, the body may span lines, and
            // a block ends at the first {/cms:info}.
            MatchCollection mc = Regex.Matches(html, @"(?is)\{cms:info.+?(\{/cms:info\})");
            if (mc != null || mc.Count == 0) {
                string htmlcode = string.Empty;
                TagAttr tag;
                DataRow dr;
                foreach (Match m in mc) {
                    tag = new TagAttr();
                    tag.Info(m.Value);
                    // Loads the single record named by the tag. The result is null for types that
                    // Entity does not handle, and it is passed on to DataControl as is.
                    dr = Entity(tag);
                    // Keeps only the body between the opening and closing info tags. That body is
                    // what gets its control tags replaced.
                    htmlcode = UtilsRegex.RegexMatching(m.Value, @"(?is)(?<=\{cms:info[^}]*}).*?(?=\{/cms:info})");
                    htmlcode = DataControl(htmlcode, dr, tag);
                    // The whole block, tags included, is replaced by the rendered body, so no
                    // {cms:info} markers remain in the page.
                    html = html.Replace(m.Value, htmlcode);
                }
            }
            return html;
        }
        /// <summary>
        /// 数据操作表单
        /// </summary>
        private string DataControl(string htmlcode, DataRow dr, TagAttr attr) {
            // The menu record supplies the labels and visible-column settings used by the "name"
            // and "display" controls. A MenuID of zero or less is treated below as having no menu.
            ModelModuleMenu model_menu = DAL.ModuleMenu.Entity(attr.menuid);
            // Maps column names to display labels for this menu and type. It is empty when there
            // is no menu or no matching label list.
            Hashtable hash = GetHashTableMenu(model_menu, attr);
            // Matches self-closing control tags from {cms:control up to the first whitespace
            // followed by /}. The s option is not set, so a control tag must stay on one line.
            MatchCollection mc = Regex.Matches(htmlcode, @"(?i)\{cms:control.*?(\s/\})");
            if (mc != null && mc.Count > 0) {
                string controls;
                TagControls control;
                StringBuilder sb;
                string link;
                foreach (Match m in mc) {
                    // Each tag is parsed together with the record row. _type selects the widget
                    // kind, while _id, _val, _class, _attr, _max, _about and the other fields are
                    // the arguments for the MyControls call.
                    control = new TagControls(m.Value, dr);
                    // Reset for each tag. A select, radio-less, checkbox or source tag whose _id
                    // matches no inner case is therefore replaced by an empty string.
                    controls = string.Empty;
                    switch (control._type) {
                        case "hide":
                            controls = MyControls.Hide(control._id, control._val);
                            break;
                        case "hidden":
                            controls = MyControls.Hidden(control._id, control._val, control._attr);
                            break;
                        case "div":
                            controls = MyControls.Div(control._id, control._val, control._class);
                            break;
                        case "text":
                            controls = MyControls.Text(control._id, control._val, control._class, control._max, control._attr);
                            break;
                        case "textarea":
                            controls = MyControls.TextArea(control._id, control._val, control._class, control._attr);
                            break;
                        case "editor":
                            controls = MyControls.TextEditor(control._id, control._val,true);
                            break;
                        case "textpwd":
                            controls = MyControls.TextPwd(control._id, control._class, control._max, control._attr);
                            break;
                        case "textdate":
                            controls = MyControls.TextDate(control._id, control._val,false);
                            break;
                        case "textdatetime":
                            controls = MyControls.TextDate(control._id, control._val, true);
                            break;
                        case "textcolor":
                            controls = MyControls.TextColor(control._id, control._val, control._about);
                            break;
                        case "image":
                            controls = MyControls.Image(control._id, control._val);
                            break;
                        case "images":
                            controls = MyControls.Images(control._id, control._val,control._index);
                            break;
                        case "file":
                            // When the record already holds a value, the file control shows it in
                            // a text area. When the value is empty, it shows an image whose source
                            // is read from the row column named by _about.
                            if (control._val != string.Empty) {//附件
                                controls = MyControls.TextArea(control._id, control._val, control._class, control._attr);
                            } else {
                                controls = string.Format("<img style='max-width:100%' src='{0}' />", UtilsData.RowValue(dr,control._about));
                            }
                            break;
                        case "display":
                            // Produces an attribute rather than an element: empty (visible) for
                            // brand records, when there is no menu, or when _id is among the
                            // menu's enabled columns for this type. Otherwise it produces an
                            // inline display:none style.
                            controls = attr.type == "brand" || model_menu.MenuID <= 0 || UtilsString.IndexOf(DAL.ModuleMenu.GetModuleColumnsValue(attr.type, model_menu), control._id) ? "" : "style=\"display:none;\"";
                            break;
                        case "name":
                            // Puts the menu-specific label for the column named by _id. It is
                            // empty when there is no menu or when the label table has no entry for
                            // that column.
                            controls = model_menu.MenuID <= 0 || !hash.ContainsKey(control._id) ? string.Empty : hash[control._id].ToString();
                            break;
                        case "select":
                            // Select widgets are chosen by field id. Numeric ids are converted
                            // with UtilsAs.AsInt before the call, and several ids need attr.menuid
                            // to limit their options to the current menu.
                            switch (control._id) {
                                case "MenuModuleName":
                                    controls = MyControls.SelectMenuModuleName(control._id, control._val);
                                    break;
                                case "MenuID":
                                    controls = MyControls.SelectMenuID(control._id, UtilsAs.AsInt(control._val));
                                    break;
                                case "CategoryID":
                                    controls = MyControls.SelectCategoryID(control._id, UtilsAs.AsInt(control._val), attr.menuid);
                                    break;
                                case "CategoryTopID":
                                    controls = MyControls.SelectCategoryTopID(control._id, UtilsAs.AsInt(control._val), attr.menuid);
                                    break;
                                case "BrandID":
                                    controls = MyControls.SelectBrandID(control._id, UtilsAs.AsInt(control._val), attr.menuid);
                                    break;
                                case "BrandTopID":
                                    controls = MyControls.SelectBrandTopID(control._id, UtilsAs.AsInt(control._val), attr.menuid);
                                    break;
                                case "LinkTopID":
                                    controls = MyControls.SelectLinkTopID(control._id, UtilsAs.AsInt(control._val));
                                    break;
                                case "LinkType":
                                    controls = MyControls.SelectLinkType(control._id, UtilsAs.AsInt(control._val));
                                    break;
                                // Both target fields share one select and take the raw string
                                // value.
                                case "AdvTarget":
                                case "LinkTarget":
                                    controls = MyControls.SelectTarget(control._id, control._val);
                                    break;
                                // These two selects are built only from _about and take neither
                                // the field id nor the current value.
                                case "MenuUrl":
                                    controls = MyControls.SelectMenuUrl(control._about);
                                    break;
                                case "SystemUrl":
                                    controls = MyControls.SelectSystemUrl(control._about);
                                    break;
                                case "UrlType":
                                    controls = MyControls.SelectUrlType(control._id, control._val);
                                    break;
                                case "VoteTopID":
                                    controls = MyControls.SelectVoteTopID(control._id, UtilsAs.AsInt(control._val));
                                    break;
                                case "GatherID":
                                    controls = MyControls.SelectGatherID(control._id, UtilsAs.AsInt(control._val));
                                    break;
                                // Both template selects take the same arguments. They differ only
                                // in the boolean flag: true here, false for TemplatesMobileItem.
                                case "TemplatesItem":
                                    controls = MyControls.SelectTemplates(control._id, control._val, true);
                                    break;
                                case "TemplatesMobileItem":
                                    controls = MyControls.SelectTemplates(control._id, control._val, false);
                                    break;
                                case "IndentState":
                                    controls = MyControls.SelectIndentState(control._id, UtilsAs.AsInt(control._val));
                                    break;
                                case "BillingCountry":
                                case "ShippingCountry":
                                    controls = MyControls.SelectCountry(control._id, control._val);
                                    break;
                                case "LogisticsName":
                                    controls = MyControls.SelectShopLogistics(control._id, control._val);
                                    break;
                                case "LogisticsID":
                                    // These four selects convert the value with int.Parse, so the
                                    // record must hold numeric text for these fields.
                                    controls = MyControls.SelectShopLogisticsID(control._id, int.Parse(control._val));
                                    break;
                                case "PaymentID":
                                    controls = MyControls.SelectShopPaymentID(control._id, int.Parse(control._val));
                                    break;
                                case "CurrencyID":
                                    controls = MyControls.SelectShopCurrencyID(control._id, int.Parse(control._val));
                                    break;
                                case "CountryID":
                                    controls = MyControls.SelectCountryID(control._id, int.Parse(control._val));
                                    break;
                                case "PaymentInterface":
                                    controls = MyControls.SelectPaymentInterface(control._id, control._val);
                                    break;
                            }
                            break;
                        case "radio":
                            // The named radio fields convert the value to bool first. Any other id
                            // falls through to the generic Radio, which gets the raw string value.
                            switch (control._id) {
                                case "IsMobile":
                                    controls = MyControls.RadioOpen(control._id, UtilsAs.AsBool(control._val));
                                    break;
                                case "SendMode":
                                    controls = MyControls.RadioSendMode(control._id, UtilsAs.AsBool(control._val));
                                    break;
                                case "ComputeMode":
                                    controls = MyControls.RadioComputeMode(control._id, UtilsAs.AsBool(control._val));
                                    break;
                                case "CostGather":
                                    controls = MyControls.RadioCostGather(control._id, UtilsAs.AsBool(control._val));
                                    break;
                                case "CostRebateMethod":
                                    controls = MyControls.RadioCostRebateMethod(control._id, UtilsAs.AsBool(control._val));
                                    break;
                                case "DiscountRebateMethod":
                                    controls = MyControls.RadioDiscountRebateMethod(control._id, UtilsAs.AsBool(control._val));
                                    break;
                                default:
                                    controls = MyControls.Radio(control._id, control._val);
                                    break;
                            }
                            break;
                        case "checkbox":
                            switch (control._id) {
                                case "Language":
                                    // The language checkbox list is built from the id alone, and
                                    // the record value is not passed to it.
                                    controls = MyControls.CheckBoxLanguage(control._id);
                                    break;
                                case "GatherConfig":
                                    controls = MyGather.CheckBoxGatherConfig(control._id, control._val);
                                    break;
                                case "GatherInfoConfig":
                                    controls = MyGather.CheckBoxGatherInfoConfig(control._id, control._val);
                                    break;
                                case "SendConfig":
                                    controls = MyControls.CheckBoxSendConfig(control._id, control._val);
                                    break;
                            }
                            break;
                        case "source":
                            switch (control._id) {
                                case "Robots":
                                    // The Robots field is filled from robots.txt in the site root
                                    // rather than from the record row.
                                    controls = MyControls.TextArea(control._id, UtilsFile.HtmlCodeReader(UtilsRequest.MapPath("~/robots.txt")), control._class, control._attr);
                                    break;
                                case "ModuleColumns":
                                    // Emits one hidden field per module-column setting, keyed by
                                    // setting name. Hashtable key order is not defined, so the
                                    // order of these fields is arbitrary.
                                    StringBuilder sbc = new StringBuilder();
                                    Hashtable hashc = DAL.ModuleMenu.GetModuleColumns();
                                    foreach (string key_column in hashc.Keys) {
                                        sbc.AppendFormat("{0}", MyControls.Hidden(key_column, hashc[key_column],""));
                                    }
                                    controls = sbc.ToString();
                                    break;
                                case "Hot":
                                    controls = MyControls.CheckboxHot(control._id, control._val);
                                    break;
                                case "Size":
                                case "Color":
                                    // Size and Color render a text box followed by a category
                                    // select that carries the same id.
                                    controls = MyControls.Text(control._id, control._val, control._class, control._max, control._attr)+MyControls.SelectSysCategory(control._id);
                                    break;
                                case "CategoryZip":
                                case "Zip":
                                    // The zip fields use an input-style multi-select, while the
                                    // ID-list fields below use a div-style multi-select. Both are
                                    // seeded with the stored value.
                                    controls = MyControls.SelectsInput(control._id, control._val);
                                    break;
                                case "CategoryIDS":
                                case "FileIDS":
                                case "NewsIDS":
                                case "ProductIDS":
                                    controls = MyControls.SelectsDiv(control._id, control._val);
                                    break;
                            }
                            break;
                        case "textareaedit":
                            // Builds clickable placeholder links shown with the text area. In
                            // link, {0} is the field id and {1} is the placeholder, which serves
                            // both as the inserted text and as the link label.
                            sb = new StringBuilder();
                            link = "<a href='javascript:void(0)' onclick=\"CmsData.Common.InsertAt('{0}','{1}')\" >{1}</a>";
                            switch (control._id) {
                                case "GatherUrl":
                                    // GatherUrl gets a single placeholder link. The two regex
                                    // fields get two links, and any other id gets a text area with
                                    // no links.
                                    sb.AppendFormat(link, control._id, "{页码}");
                                    break;
                                case "GatherHtmlRegex":
                                case "GatherInfoValue":
                                    sb.AppendFormat(link, control._id, "{值}");
                                    sb.AppendFormat(link, control._id, "{任意匹配项}");
                                    break;
                            }
                            controls = MyControls.TextAreaEdit(control._id, control._val, control._class, sb.ToString());
                            break;
                        case "btn":
                            controls = MyControls.Btn(control._id, control._val, control._class, control._click);
                            break;
                        default:
                            // Unknown control types are replaced by the field value itself.
                            controls = control._val;
                            break;
                    }
                    // Replaces every identical occurrence of the tag, so repeated copies of the
                    // same control tag are all rendered from this one match.
                    htmlcode = htmlcode.Replace(m.Value, controls);
                }
            }
            return htmlcode;
        }
        /// <summary>
        /// 数据表格
        /// </summary>
        private string DataColumns(string htmlcode, DataRow dr, TagAttr attr) {
            // Same self-closing tag rule as for control tags, here for {cms:column .../}. It runs
            // once per row against the per-row template.
            MatchCollection mc = Regex.Matches(htmlcode, @"(?i)\{cms:column.*?(\s/\})");
            if (mc != null && mc.Count > 0) {
                string columns;
                TagColumns column;
                StringBuilder sb;
                foreach (Match m in mc) {
                    // Parses the column tag against the current row. _type selects the cell format
                    // below, and _val holds the row value for _id.
                    column = new TagColumns(m.Value, dr);
                    columns = string.Empty;
                    switch (column._type) {
                        case "open":
                            // The image file is named after the lowercased value. For example,
                            // True renders style/images/true.png.
                            columns = string.Format("<img src='style/images/{0}.png' alt='' />", column._val.ToLower());
                            break;
                        case "state":
                            // The value must be boolean text. Only true renders the true.png
                            // image, and false renders "--".
                            columns = bool.Parse(column._val) == true
                                ? string.Format("<img src='style/images/{0}.png' alt='' />", column._val.ToLower()) : "--";
                            break;
                        case "sort":
                            // For the four recommendable types, a list filtered with hot = 0 shows
                            // "-" instead of an editable sort box. Any other list gets a sort
                            // input limited to four characters.
                            columns = IsHot(attr.type) && attr.hot == 0 ? "-" : string.Format("<input name=\"CKSort\" type=\"text\" class=\"inputsort w30\" maxlength=\"4\" value=\"{0}\" />", column._val);
                            break;
                        case "key":
                            // Marks the list's search keywords inside the value.
                            columns = UtilsString.ReplaceKeywords(column._val, attr.key);
                            break;
                        case "img":
                            sb = new StringBuilder("<img class='tdimg' src='{0}' alt='' />");
                            // An empty value falls back to the error placeholder image. Otherwise
                            // the stored path goes through ConfigBase.Image. sb only holds the img
                            // format string.
                            columns = column._val == string.Empty ? "style/images/imgerror.gif" : ConfigBase.Image(column._val);
                            columns = string.Format(sb.ToString(), columns);
                            break;
                        case "imgs":
                            // _id must list exactly three row column names, such as a,b,c. Columns
                            // a and b are image values, and at least one of them must be
                            // non-empty; column c must hold integer text. Any other shape shows
                            // the error image.
                            string[] arr = column._id.Split(',');
                            string img = arr.Length == 3 && (UtilsData.RowValue(dr, arr[0]) != string.Empty || UtilsData.RowValue(dr, arr[1]) != string.Empty)
                                ? ConfigBase.ImageThumbs(UtilsData.RowValue(dr, arr[0]), UtilsData.RowValue(dr, arr[1]), int.Parse( UtilsData.RowValue(dr, arr[2]))) : "style/images/imgerror.gif";
                            columns = string.Format("<img class='tdimg' src='{0}' alt='' />", img);
                            break;
                        case "tree":
                            // Rows whose _about column is 0 are top-level and shown in bold.
                            // Others get a branch prefix; with value Shoes and a parent of 3, the
                            // result is ├─ followed by two spaces and Shoes.
                            columns = Convert.ToInt32(UtilsData.RowValue(dr, column._about)) == 0 ? string.Format("<strong>{0}</strong>", column._val)
                                : "├─&nbsp;&nbsp;" + column._val;
                            break;
                        case "tcolor":
                            // The colour comes from the _about column. With no colour, the plain
                            // value is used. Either way, keywords are highlighted afterwards.
                            columns = UtilsData.RowValue(dr, column._about);
                            columns = columns == string.Empty ? column._val : string.Format("<span style='color:{1}' >{0}</span>", column._val, columns);
                            columns = UtilsString.ReplaceKeywords(columns, attr.key);
                            break;
                        case "amount":
                            // Multiplies the value by the _about column as decimals. For example,
                            // 2.50 times 3 gives 7.50, since decimal keeps the scale of its
                            // operands.
                            columns = (UtilsAs.AsDecimal(column._val) * UtilsAs.AsDecimal(UtilsData.RowValue(dr, column._about))).ToString();
                            break;
                        case "ckrow":
                            // Row checkbox carrying the value, normally the row key, for bulk
                            // actions.
                            columns = string.Format("<label class=\"checkboxrow\"><input type=\"checkbox\" name=\"CKRow\" value=\"{0}\" onclick=\"CmsData.CheckboxRow(this)\"></label>", column._val);
                            break;
                        case "handle":
                            // _val is a comma list of action words and _id names the key column.
                            // For example, update,delete with key 7 becomes an edit link for 7, a
                            // | separator, and a delete link for 7.
                            columns = column._val;
                            string key = UtilsData.RowValue(dr, column._id);
                            if (columns != string.Empty) {
                                // Commas are turned into separators before the words are replaced,
                                // so the commas inside the inserted link markup are not affected.
                                // Unrecognised words stay as plain text.
                                columns = columns.Replace(",", "<span class='spansplit' >|</span>");
                                columns = columns.Replace("copy", string.Format("<a href=\"javascript:CmsData.DataCopy('{0}');\" class=\"AGreen\" >复制</a>", key));
                                columns = columns.Replace("update", string.Format("<a href=\"javascript:CmsData.DataEdit('','{0}');\" class=\"AGreen\" >编辑</a>", key));
                                columns = columns.Replace("delete", string.Format("<a href=\"javascript:CmsData.DataDelete('{0}');\" class=\"AGreen\" >删除</a>", key));
                                columns = columns.Replace("backpwd", string.Format("<a href=\"javascript:BtnBackpwd('{0}');\" class=\"AGreen\" >重置密码</a>", key));
                            }
                            break;
                        case "href":
                            // Only non-empty values that UtilsRequest.IsHttp accepts become links
                            // that open in a new window. Other values are shown unchanged.
                            columns = column._val != string.Empty && UtilsRequest.IsHttp(column._val)
                                ? string.Format("<a href=\"{0}\" target='_blank' class='ABlue' >{0}</a>", column._val) : column._val;
                            break;
                        case "consttext":
                            // Only LinkType has a text mapping, and its value must be integer
                            // text. Other ids give an empty cell.
                            switch (column._id) {
                                case "LinkType":
                                    columns = MyControls.SelectTextLinkType(Convert.ToInt32(column._val));
                                    break;
                            }
                            break;
                        case "count":
                            switch (column._id) {
                                case "HrID":
                                    // Counts the bios for this HrID and links the count to the
                                    // hrbio list page, passing the HrID as categoryid and keeping
                                    // the current menuid.
                                    int bioCount= DAL.ModuleHrBio.Count(DBAccess.WhereIntEquals("ModuleHrBio.HrID", int.Parse(column._val)));
                                    columns = string.Format("<a href=\"datapage.aspx?type={0}&menuid={1}&categoryid={2}\" class='ABlue'>{3}</a>"
                                        , "hrbio", attr.menuid, column._val, bioCount);
                                    break;
                            }
                            break;
                        default:
                            // Unknown column types show the raw row value.
                            columns = column._val;
                            break;
                    }
                    htmlcode = htmlcode.Replace(m.Value, columns);
                }
            }
            return htmlcode;
        }
        /// <summary>
        /// 数据列表
        /// </summary>
        private DataTable List(TagAttr tag) {
            // The filter is built from the tag's type, menu, category, hot flag and keyword. Every
            // branch that takes a where clause receives this same string.
            string where = Common.SqlWhere(tag.type, tag.menuid, tag.categoryid, tag.hot, tag.key);
            ModelConfigPager pager = new ModelConfigPager();
            // Paging comes from the query string and defaults to a record count of 0, 20 rows per
            // page and page 1. Only the ListPager branches use it.
            pager.RecordCount = UtilsRequest.QueryInt("pagesum", 0);
            pager.PageSize = UtilsRequest.QueryInt("pagesize", 20);
            pager.PageIndex = UtilsRequest.QueryInt("page", 1);
            // No ordering is ever set here, so the paged queries get an empty order clause.
            string orderby = string.Empty;
            switch (tag.type) {
                case "menu":
                    return UtilsData.ListToDataTable(DAL.ModuleMenu.List(where, "", ""));
                case "CategoryIDS":
                case "category":
                    return UtilsData.ListToDataTable(DAL.ModuleCategory.ListTree(where));
                case "article":
                    // hot = 0 uses the plain paged query. Any other hot value switches to the
                    // hot-filtered query and passes that value on.
                    return tag.hot == 0 ? UtilsData.ListToDataTable(DAL.ModuleArticle.ListPager(pager, where, orderby)):
                        UtilsData.ListToDataTable(DAL.ModuleArticle.ListPagerHot(pager, where, orderby, tag.hot));
                // The ID-list and category ID-list aliases read from the same source as the plain
                // news type. The file and product aliases below do the same for their sources.
                case "NewsIDS":
                case "CategoryNewsIDS":
                case "news":
                    return tag.hot == 0 ? UtilsData.ListToDataTable(DAL.ModuleNews.ListPager(pager, where, orderby)) :
                        UtilsData.ListToDataTable(DAL.ModuleNews.ListPagerHot(pager, where, orderby, tag.hot));
                case "Zip":
                case "CategoryZip":
                case "FileIDS":
                case "CategoryFileIDS":
                case "file":
                    return tag.hot == 0 ? UtilsData.ListToDataTable(DAL.ModuleFile.ListPager(pager, where, orderby)) :
                        UtilsData.ListToDataTable(DAL.ModuleFile.ListPagerHot(pager, where, orderby, tag.hot));
                case "ProductIDS":
                case "CategoryProductIDS":
                case "product":
                    return tag.hot == 0 ? UtilsData.ListToDataTable(DAL.ModuleProduct.ListPager(pager, where, orderby)) :
                        UtilsData.ListToDataTable(DAL.ModuleProduct.ListPagerHot(pager, where, orderby, tag.hot));
                case "brand":
                    return UtilsData.ListToDataTable(DAL.ModuleBrand.ListTree(where));
                case "message":
                    return UtilsData.ListToDataTable(DAL.ModuleMessage.ListPager(pager, where, orderby));
                case "hr":
                    return UtilsData.ListToDataTable(DAL.ModuleHr.ListPager(pager, where, orderby));
                case "hrbio":
                    return UtilsData.ListToDataTable(DAL.ModuleHrBio.ListPager(pager, where, orderby));
                case "gather":
                    return UtilsData.ListToDataTable(DAL.SysGather.ListPager(pager, where, orderby));
                case "gatherinfo":
                    // Gather info is paged by the tag's categoryid, and the built where clause is
                    // not used.
                    return UtilsData.ListToDataTable(DAL.ToolsGatherInfo.ListPager(pager,tag.categoryid,orderby));
                case "adminadv":
                    return UtilsData.ListToDataTable(DAL.SysAdv.ListPager(pager, where, orderby));
                case "adminuser":
                    return UtilsData.ListToDataTable(DAL.AdminUser.ListPager(pager, where));
                case "syslink":
                    return UtilsData.ListToDataTable(DAL.SysLink.ListTree(where));
                case "sysadv":
                    return UtilsData.ListToDataTable(DAL.SysAdv.List(where,""));
                case "sysvote":
                    return UtilsData.ListToDataTable(DAL.SysVote.ListTree(where));
                case "syscategory":
                    return UtilsData.ListToDataTable(DAL.SysCategory.List(where));
                case "templates":
                    // Templates are listed from the file system using the tag's key instead of a
                    // database filter.
                    return UtilsData.ListToDataTable(MyTemplates.FileList(tag.key));
                case "shopcountry":
                    return UtilsData.ListToDataTable(DAL.ShopCountry.List(where, ""));
                case "shopcurrency":
                    return UtilsData.ListToDataTable(DAL.ShopCurrency.List(where, ""));
                case "shoplogistics":
                    return UtilsData.ListToDataTable(DAL.ShopLogistics.List(where, ""));
                case "shoppayment":
                    return UtilsData.ListToDataTable(DAL.ShopPayment.List(where, ""));
                case "shopindent":
                    return UtilsData.ListToDataTable(DAL.ShopIndent.ListPager(pager, where, orderby));
                case "indentproduct":
                    // Order products are listed by the tag's id, without paging.
                    return UtilsData.ListToDataTable(DAL.ShopIndentProduct.List(tag.id));
                case "member":
                    return UtilsData.ListToDataTable(DAL.Member.ListPager(pager, where));
                case "memberaddress":
                    return UtilsData.ListToDataTable(DAL.ShopAddress.ListPager(pager, where));
                case "membercollection":
                    return UtilsData.ListToDataTable(DAL.MemberCollection.ListPager(pager, where));
            }
            // Unhandled types give null, which DataList treats as an empty list.
            return null;
        }
        /// <summary>
        /// 数据实体
        /// </summary>
        private DataRow Entity(TagAttr tag) {
            // Each branch loads the record with the tag's id and turns the model into a single
            // DataRow whose columns are the model's properties.
            switch (tag.type) {
                case "menu":
                    return UtilsData.ModelToDataRow(DAL.ModuleMenu.Entity(tag.id));
                case "category":
                    return UtilsData.ModelToDataRow(DAL.ModuleCategory.Entity(tag.id));
                case "article":
                    return UtilsData.ModelToDataRow(DAL.ModuleArticle.Entity(tag.id));
                case "news":
                    return UtilsData.ModelToDataRow(DAL.ModuleNews.Entity(tag.id));
                case "file":
                    return UtilsData.ModelToDataRow(DAL.ModuleFile.Entity(tag.id));
                case "product":
                    return UtilsData.ModelToDataRow(DAL.ModuleProduct.Entity(tag.id));
                case "brand":
                    return UtilsData.ModelToDataRow(DAL.ModuleBrand.Entity(tag.id));
                case "message":
                    return UtilsData.ModelToDataRow(DAL.ModuleMessage.Entity(tag.id));
                case "hr":
                    return UtilsData.ModelToDataRow(DAL.ModuleHr.Entity(tag.id));
                case "hrbio":
                    return UtilsData.ModelToDataRow(DAL.ModuleHrBio.Entity(tag.id));
                case "gather":
                // The three gather-related types all edit the same gather record.
                case "gathertest":
                case "gatherexe":
                    return UtilsData.ModelToDataRow(DAL.SysGather.Entity(tag.id));
                case "gatherinfo":
                    return UtilsData.ModelToDataRow(DAL.ToolsGatherInfo.Entity(tag.id));
                case "syslink":
                    return UtilsData.ModelToDataRow(DAL.SysLink.Entity(tag.id));
                case "sysadv":
                    return UtilsData.ModelToDataRow(DAL.SysAdv.Entity(tag.id));
                case "sysvote":
                    return UtilsData.ModelToDataRow(DAL.SysVote.Entity(tag.id));
                case "syscategory":
                    return UtilsData.ModelToDataRow(DAL.SysCategory.Entity(tag.id));
                case "adminuser":
                    return UtilsData.ModelToDataRow(DAL.AdminUser.Entity(tag.id));
                case "templates":
                    return UtilsData.ModelToDataRow(MyTemplates.FileInfo(tag.key));
                case "shopcountry":
                    return UtilsData.ModelToDataRow(DAL.ShopCountry.Entity(tag.id));
                case "shopcurrency":
                    return UtilsData.ModelToDataRow(DAL.ShopCurrency.Entity(tag.id));
                case "shoplogistics":
                    return UtilsData.ModelToDataRow(DAL.ShopLogistics.Entity(tag.id));
                case "shoppayment":
                    return UtilsData.ModelToDataRow(DAL.ShopPayment.Entity(tag.id));
                case "shopindent":
                    return UtilsData.ModelToDataRow(DAL.ShopIndent.Entity(tag.id));
                case "shopcost":
                    // Shop cost settings form one global entity, so the tag id is ignored.
                    return UtilsData.ModelToDataRow(ConfigShopCost.Entity);
                case "member":
                    return UtilsData.ModelToDataRow(DAL.Member.Entity(tag.id));
                case "memberaddress":
                    return UtilsData.ModelToDataRow(DAL.ShopAddress.Entity(tag.id));
                case "configsystem":
                case "configseo":
                case "configmobile":
                    // The system, SEO and mobile forms use one row that merges the base config
                    // with the system config for the current admin language.
                    return UtilsData.DataRowAndRow(UtilsData.ModelToDataRow(ConfigBase.Entity), UtilsData.ModelToDataRow(Config.EntityConfigSystem(MyLanguages.AdminGet())));
                case "configservice":
                    return UtilsData.ModelToDataRow(Config.EntityConfigService(MyLanguages.AdminGet()));
                case "configip":
                    return UtilsData.ModelToDataRow(ConfigBase.Entity);
                case "language":
                    return UtilsData.ModelToDataRow(Config.EntityConfigSetting());
                case "configfile":
                    return UtilsData.ModelToDataRow(Config.EntityConfigFile());
                case "configemailsmtp":
                    return UtilsData.ModelToDataRow(ConfigEmailSmtp.Entity());
                case "configpager":
                    return UtilsData.ModelToDataRow(Config.EntityConfigPager(MyLanguages.AdminGet()));
                case "adminuserpwd":
                    // The password form always loads the logged-in admin's own record and ignores
                    // the tag id.
                    return UtilsData.ModelToDataRow(DAL.AdminUser.Entity(UserLogin.AdminID));
            }
            // Unhandled types give a null row.
            return null;
        }
        /// <summary>
        /// 是否推荐列表
        /// </summary>
        private bool IsHot(string type) {
            // These four types support hot listing. The same four types have ListPagerHot branches
            // in List and affect the sort cell in DataColumns.
            switch (type) {
                case "article":
                case "news":
                case "file":
                case "product":
                    return true;
            }
            return false;
        }
        /// <summary>
        /// HashTable列名
        /// </summary>
        private Hashtable GetHashTableMenu(ModelModuleMenu model_menu, TagAttr attr) {
            // Stays empty when there is no menu. The "name" control then renders nothing.
            Hashtable hash = new Hashtable();
            if (model_menu.MenuID > 0) {
                Hashtable hashc = DAL.ModuleMenu.GetModuleColumns();
                string showText = string.Empty;
                string columns = string.Empty;
                switch (attr.type) {
                    case "category":
                        // Category and hrbio labels come from the menu's category text, and the
                        // other types use its main text. When the menu's own text is empty, the
                        // type's default label list is used.
                        columns = hashc["ModuleColumnCategory"].ToString();
                        showText = model_menu.MenuModuleShowCategoryText;
                        if (showText == string.Empty) showText = hashc["ModuleTextCategory"].ToString();
                        break;
                    case "article":
                        columns = hashc["ModuleColumnArticle"].ToString();
                        showText = model_menu.MenuModuleShowText;
                        if (showText == string.Empty) showText = hashc["ModuleTextArticle"].ToString();
                        break;
                    case "file":
                        columns = hashc["ModuleColumnFile"].ToString();
                        showText = model_menu.MenuModuleShowText;
                        if (showText == string.Empty) showText = hashc["ModuleTextFile"].ToString();
                        break;
                    case "news":
                        columns = hashc["ModuleColumnNews"].ToString();
                        showText = model_menu.MenuModuleShowText;
                        if (showText == string.Empty) showText = hashc["ModuleTextNews"].ToString();
                        break;
                    case "product":
                        columns = hashc["ModuleColumnProduct"].ToString();
                        showText = model_menu.MenuModuleShowText;
                        if (showText == string.Empty) showText = hashc["ModuleTextProduct"].ToString();
                        break;
                    case "message":
                        columns = hashc["ModuleColumnMsg"].ToString();
                        showText = model_menu.MenuModuleShowText;
                        if (showText == string.Empty) showText = hashc["ModuleTextMsg"].ToString();
                        break;
                    case "hr":
                        columns = hashc["ModuleColumnHr"].ToString();
                        showText = model_menu.MenuModuleShowText;
                        if (showText == string.Empty) showText = hashc["ModuleTextHr"].ToString();
                        break;
                    case "hrbio":
                        columns = hashc["ModuleColumnHrBio"].ToString();
                        showText = model_menu.MenuModuleShowCategoryText;
                        if (showText == string.Empty) showText = hashc["ModuleTextHrBio"].ToString();
                        break;
                }
                // A type not listed above leaves both strings empty, and no labels are added.
                if (showText != string.Empty && columns != string.Empty) {
                    string[] arr_columns = columns.Split(',');
                    string[] arr_showText = showText.Split(',');
                    // Labels are paired with columns by position only when both lists have the
                    // same length. For example, columns a,b with labels x,y map a to x and b to y.
                    // A length mismatch leaves the table empty.
                    if (arr_columns.Length == arr_showText.Length) {
                        for (int i = 0; i < arr_columns.Length; i++) hash.Add(arr_columns[i], arr_showText[i]);
                    }
                }
            }
            return hash;
        }
    }
}
