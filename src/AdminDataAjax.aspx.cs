/*
 * Answers the admin screen's Ajax calls. Every query value is read into fields when the page is
 * constructed, so each request starts with its own copy. On the first (non-postback) load,
 * Page_Load picks an operation from stype: count, delete, show/hide, sort, copy or JSON lookup.
 * Each operation then picks a data class from type and passes the shared ids, menuid and other
 * fields to it. Requests with no stype, or an unmatched one, go to Ajax() for one-off actions.
 * Every branch leaves its text in msg, and msg is written to the response once at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace peldarel.start
{
    /// <summary>
    /// 系统Ajax处理页
    /// </summary>
    public class AdminDataAjax : AdminIsLogin
    {
        // === 请求变量
        protected string type = UtilsRequest.QueryString("type");
        /// <summary>
        /// Picks the operation in Page_Load, while type picks the table or action inside that
        /// operation.
        /// </summary>
        protected string stype = UtilsRequest.QueryString("stype");
        /// <summary>
        /// Comma-joined record ids, passed unparsed to most data calls and reduced to one integer
        /// by AddCopy.
        /// </summary>
        protected string ids = UtilsRequest.QueryString("ids");
        protected string parm = UtilsRequest.QueryString("parm");
        /// <summary>
        /// Set from the query string here, but AddCopy replaces it with the value parsed from ids.
        /// </summary>
        protected int id = UtilsRequest.QueryInt("id");
        /// <summary>
        /// Narrows counts in Sum and is passed to the module Delete calls and the ModuleHot sort.
        /// </summary>
        protected int menuid = UtilsRequest.QueryInt("menuid");
        protected int categoryid = UtilsRequest.QueryInt("categoryid");
        /// <summary>
        /// Only Sum uses this field; UpdateSort reads the same query value again into a local of
        /// the same name.
        /// </summary>
        protected int hot = UtilsRequest.QueryInt("hot");
        protected string key = UtilsRequest.QueryString("key");
        /// <summary>
        /// Collects the response text from whichever branch runs, and stays empty if that branch
        /// sets nothing.
        /// </summary>
        protected string msg = string.Empty;

        /// <summary>
        /// Everything here runs only when the request is not a postback, so each Ajax call is a
        /// plain GET of this page.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // === Json | 字定义数据
                if (stype != null)
                {
                    // Every mutating case wraps its bool result in SubmitMessage, so the client
                    // gets a success or failure message rather than a raw true/false.
                    switch (stype)
                    {
                        // The count is returned as plain decimal text, for example "42", not
                        // wrapped in a message.
                        case "sum":
                            this.msg = Sum().ToString();
                            break;
                        case "delete":
                            msg = MyControls.SubmitMessage(Delete(), "", "");
                            break;
                        // "show" and "hide" share one handler, which reads stype itself to decide
                        // the new flag value.
                        case "show":
                        case "hide":
                            msg = MyControls.SubmitMessage(UpdateOpen(), "", "");
                            break;
                        case "sort":
                            msg = MyControls.SubmitMessage(UpdateSort(), "", "");
                            break;
                        case "copy":
                            msg = MyControls.SubmitMessage(AddCopy(), "", "");
                            break;
                        // Json() assigns msg itself and writes the serialised list directly as the
                        // response.
                        case "json":
                            Json();
                            break;
                        // Any stype not listed falls through to Ajax(), so the action is then
                        // chosen by type alone.
                        default:
                            Ajax();
                            break;
                    }
                }
                else
                {
                    Ajax();
                }
                // Runs after every branch. If nothing set msg, an empty body is written.
                UtilsRequest.Write(msg);
            }
        }

        //
        // === 总数
        //
        private int Sum()
        {
            // The WHERE clause is built once from all filter fields before the table is chosen, so
            // each table's Count receives the same filter.
            string where = DAL.Common.SqlWhere(type, menuid, categoryid, hot, key);
            // Several names share one table: "NewsIDS" and "CategoryNewsIDS" count news, and "Zip"
            // counts the file table. An unknown type yields 0.
            switch (type)
            {
                case "article":
                    return DAL.ModuleArticle.Count(where);
                case "news":
                case "NewsIDS":
                case "CategoryNewsIDS":
                    return DAL.ModuleNews.Count(where);
                case "product":
                case "ProductIDS":
                case "CategoryProductIDS":
                    return DAL.ModuleProduct.Count(where);
                case "file":
                case "FileIDS":
                case "CategoryFileIDS":
                case "Zip":
                case "CategoryZip":
                    return DAL.ModuleFile.Count(where);
                case "hr":
                    return DAL.ModuleHr.Count(where);
                case "hrbio":
                    return DAL.ModuleHrBio.Count(where);
                case "message":
                    return DAL.ModuleMessage.Count(where);
                case "adminuser":
                    return DAL.AdminUser.Count(where);
                case "shopindent":
                    return DAL.ShopIndent.Count(where);
                case "member":
                    return DAL.Member.Count(where);
                case "memberaddress":
                    return DAL.ShopAddress.Count(where);
                case "membercollection":
                    return DAL.MemberCollection.Count(where);
                default:
                    return 0;
            }
        }

        //
        // === Delete
        //
        private bool Delete()
        {
            // The module content tables (article, file, news, product) also receive menuid. The
            // other tables get only the ids string.
            switch (type)
            {
                case "menu":
                    return DAL.ModuleMenu.Delete(ids);
                case "category":
                    return DAL.ModuleCategory.Delete(ids);
                case "article":
                    return DAL.ModuleArticle.Delete(ids, menuid);
                case "file":
                    return DAL.ModuleFile.Delete(ids, menuid);
                case "news":
                    return DAL.ModuleNews.Delete(ids, menuid);
                case "product":
                    return DAL.ModuleProduct.Delete(ids, menuid);
                case "brand":
                    return DAL.ModuleBrand.Delete(ids);
                case "message":
                    return DAL.ModuleMessage.Delete(ids);
                case "hr":
                    return DAL.ModuleHr.Delete(ids);
                case "hrbio":
                    return DAL.ModuleHrBio.Delete(ids);
                case "gather":
                    return DAL.SysGather.Delete(ids);
                case "gatherinfo":
                    return DAL.ToolsGatherInfo.Delete(ids);
                case "adminuser":
                    return DAL.AdminUser.Delete(ids);
                case "syslink":
                    return DAL.SysLink.Delete(ids);
                case "sysadv":
                    return DAL.SysAdv.Delete(ids);
                case "sysvote":
                    return DAL.SysVote.Delete(ids);
                case "syscategory":
                    return DAL.SysCategory.Delete(ids);
                case "member":
                    return DAL.Member.Delete(ids);
                case "memberaddress":
                    return DAL.ShopAddress.Delete(ids);
                case "membercollection":
                    return DAL.MemberCollection.Delete(ids);
                case "shopcountry":
                    return DAL.ShopCountry.Delete(ids);
                case "shopcurrency":
                    return DAL.ShopCurrency.Delete(ids);
                case "shoplogistics":
                    return DAL.ShopLogistics.Delete(ids);
                case "shoppayment":
                    return DAL.ShopPayment.Delete(ids);
                case "shopindent":
                    return DAL.ShopIndent.Delete(ids);
                // "dirs" and "files" treat ids as file-system names handled by SysFile rather than
                // database keys.
                case "dirs":
                    return DAL.SysFile.DeleteDir(ids);
                case "files":
                    return DAL.SysFile.DeleteFile(ids);
                // An unknown type reports false, which SubmitMessage turns into a failure message.
                default:
                    return false;
            }
        }

        //
        // === UpdateOpen
        //
        private bool UpdateOpen()
        {
            // Only "show" gives true. Since this is reached only for show or hide, false here
            // means hide.
            bool open = stype == "show";
            switch (type)
            {
                case "menu":
                    return DAL.ModuleMenu.UpdateOpen(ids, open);
                case "category":
                    return DAL.ModuleCategory.UpdateOpen(ids, open);
                case "article":
                    return DAL.ModuleArticle.UpdateOpen(ids, open);
                case "file":
                    return DAL.ModuleFile.UpdateOpen(ids, open);
                case "news":
                    return DAL.ModuleNews.UpdateOpen(ids, open);
                case "product":
                    return DAL.ModuleProduct.UpdateOpen(ids, open);
                case "brand":
                    return DAL.ModuleBrand.UpdateOpen(ids, open);
                case "message":
                    return DAL.ModuleMessage.UpdateOpen(ids, open);
                case "hr":
                    return DAL.ModuleHr.UpdateOpen(ids, open);
                case "hrbio":
                    return DAL.ModuleHrBio.UpdateOpen(ids, open);
                case "gather":
                    return DAL.SysGather.UpdateOpen(ids, open);
                case "gatherinfo":
                    return DAL.ToolsGatherInfo.UpdateOpen(ids, open);
                case "adminuser":
                    return DAL.AdminUser.UpdateOpen(ids, open);
                case "syslink":
                    return DAL.SysLink.UpdateOpen(ids, open);
                case "sysadv":
                    return DAL.SysAdv.UpdateOpen(ids, open);
                case "sysvote":
                    return DAL.SysVote.UpdateOpen(ids, open);
                case "syscategory":
                    return DAL.SysCategory.UpdateOpen(ids, open);
                case "member":
                    return DAL.Member.UpdateOpen(ids, open);
                case "shopcountry":
                    return DAL.ShopCountry.UpdateOpen(ids, open);
                case "shopcurrency":
                    return DAL.ShopCurrency.UpdateOpen(ids, open);
                case "shoplogistics":
                    return DAL.ShopLogistics.UpdateOpen(ids, open);
                case "shoppayment":
                    return DAL.ShopPayment.UpdateOpen(ids, open);
                default:
                    return false;
            }
        }

        //
        // === UpdateSort
        //
        private bool UpdateSort()
        {
            // sorts carries the new sort values, presumably one per entry in ids. Both strings go
            // to the data layer unparsed.
            string sorts = UtilsRequest.QueryString("sorts");
            int hot = UtilsRequest.QueryInt("hot");
            switch (type)
            {
                // The four content types share the ModuleHot sort, with type passed along to tell
                // them apart and menuid and hot narrowing which records are ordered.
                case "article":
                case "news":
                case "file":
                case "product":
                    return DAL.ModuleHot.UpdateSort(type, menuid, hot, ids, sorts);
                case "menu":
                    return DAL.ModuleMenu.UpdateSort(ids, sorts);
                case "category":
                    return DAL.ModuleCategory.UpdateSort(ids, sorts);
                case "brand":
                    return DAL.ModuleBrand.UpdateSort(ids, sorts);
                case "gather":
                    return DAL.SysGather.UpdateSort(ids, sorts);
                case "gatherinfo":
                    return DAL.ToolsGatherInfo.UpdateSort(ids, sorts);
                case "syslink":
                    return DAL.SysLink.UpdateSort(ids, sorts);
                case "sysadv":
                    return DAL.SysAdv.UpdateSort(ids, sorts);
                case "sysvote":
                    return DAL.SysVote.UpdateSort(ids, sorts);
                case "syscategory":
                    return DAL.SysCategory.UpdateSort(ids, sorts);
                case "shopcountry":
                    return DAL.ShopCountry.UpdateSort(ids, sorts);
                case "shopcurrency":
                    return DAL.ShopCurrency.UpdateSort(ids, sorts);
                case "shoplogistics":
                    return DAL.ShopLogistics.UpdateSort(ids, sorts);
                case "shoppayment":
                    return DAL.ShopPayment.UpdateSort(ids, sorts);
                default:
                    return false;
            }
        }

        //
        // === AddCopy
        //
        private bool AddCopy()
        {
            // Copy works on one record: ids goes through LastCharClear with a comma, AsInt
            // converts the result, and it overwrites the id field.
            id = UtilsAs.AsInt(UtilsString.LastCharClear(ids, ","));
            switch (type)
            {
                case "menu":
                    return DAL.ModuleMenu.Copy(id);
                case "category":
                    return DAL.ModuleCategory.Copy(id);
                case "article":
                    return DAL.ModuleArticle.Copy(id);
                case "news":
                    return DAL.ModuleNews.Copy(id);
                case "file":
                    return DAL.ModuleFile.Copy(id);
                case "product":
                    return DAL.ModuleProduct.Copy(id);
                case "brand":
                    return DAL.ModuleBrand.Copy(id);
                case "gather":
                    return DAL.SysGather.Copy(id);
                case "gatherinfo":
                    return DAL.ToolsGatherInfo.Copy(id);
                case "syslink":
                    return DAL.SysLink.Copy(id);
                case "syscategory":
                    return DAL.SysCategory.Copy(id);
                case "shopcountry":
                    return DAL.ShopCountry.Copy(id);
                case "shopcurrency":
                    return DAL.ShopCurrency.Copy(id);
                case "shoplogistics":
                    return DAL.ShopLogistics.Copy(id);
                case "shoppayment":
                    return DAL.ShopPayment.Copy(id);
                default:
                    return false;
            }
        }

        //
        // === Json
        //
        private void Json()
        {
            // Each case serialises a list under the key "json", keeping only the named properties.
            // A type not listed leaves msg empty.
            switch (type)
            {
                case "languages":
                    // Lists the languages for the admin's current language, as returned by
                    // MyLanguages.AdminGet.
                    msg = UtilsData.DataListToJson<ModelKey>("json", "Key,Value,On", DAL.SysLanguage.List(MyLanguages.AdminGet()));
                    break;
                case "sitemaps":
                    msg = UtilsData.DataListToJson<ModelSiteMap>("json", "text,parent,ico,parm,show", ConfigSiteMaps.List());
                    break;
                case "CategoryIDS":
                    // Looks up category names for the posted ids so the client can label
                    // previously selected categories.
                    msg = UtilsData.DataListToJson<ModelModuleCategory>("json", "CategoryID,CategoryName", DAL.ModuleCategory.List(DAL.DBAccess.WhereIn("CategoryID", UtilsString.LastCharClear(ids, ",")), "", ""));
                    break;
                case "FileIDS":
                case "CategoryFileIDS":
                    msg = UtilsData.DataListToJson<ModelModuleFile>("json", "ID,Title", DAL.ModuleFile.List(DAL.DBAccess.WhereIn("ID", UtilsString.LastCharClear(ids, ",")), "", ""));
                    break;
                case "NewsIDS":
                case "CategoryNewsIDS":
                    msg = UtilsData.DataListToJson<ModelModuleNews>("json", "ID,Title", DAL.ModuleNews.List(DAL.DBAccess.WhereIn("ID", UtilsString.LastCharClear(ids, ",")), "", ""));
                    break;
                case "ProductIDS":
                case "CategoryProductIDS":
                    msg = UtilsData.DataListToJson<ModelModuleProduct>("json", "ID,Title", DAL.ModuleProduct.List(DAL.DBAccess.WhereIn("ID", UtilsString.LastCharClear(ids, ",")), "", ""));
                    break;
            }
        }

        //
        // === Ajax
        //
        private void Ajax()
        {
            // One-off admin actions. Cases that set no msg send back an empty response.
            switch (type)
            {
                case "languageset":
                    // Stores the admin's working language from the "lang" query value and returns
                    // nothing.
                    MyLanguages.AdminSet(UtilsRequest.QueryString("lang"));
                    break;
                case "languagecheck":
                    this.msg = DAL.SysLanguage.DataCheck();
                    break;
                // AddSync runs first, so the DataCheck text describes the state after
                // synchronising.
                case "languagesync":
                    DAL.SysLanguage.AddSync();
                    this.msg = DAL.SysLanguage.DataCheck();
                    break;
                case "htmlcreate":
                    MyHtmlCreate htmlcreate = new MyHtmlCreate();
                    msg = htmlcreate.Init();
                    break;
                case "gather":
                    msg = MyGather.GatherExe();
                    break;
                case "tsql": // 扩充存储过程
                    msg = DAL.Sys.TSql();
                    break;
                // val is a comma-separated list of upload-relative image paths. Empty entries and
                // entries that IsHttp reports as web addresses are skipped.
                case "imagesdelete":
                    string val = UtilsRequest.QueryString("val");
                    if (val != string.Empty)
                    {
                        string[] images = val.Split(',');
                        for (int i = 0; i < images.Length; i++)
                        {
                            string image = images[i];
                            if (image != string.Empty && !UtilsRequest.IsHttp(image))
                            {
                                // upDir is read for every image, and each image's "_thumbs"
                                // variant is deleted along with it.
                                string upDir = ConfigBase.UpfilesDir();
                                string thumbs = UtilsFile.ImageNameThumbs(image, "_thumbs");
                                // Each deletion happens only when IsInsideDir confirms the
                                // combined path resolves under the upload directory, so names such
                                // as "../x" are ignored.
                                if (IsInsideDir(upDir, image)) UtilsFile.DeleteFile(upDir + image);
                                if (IsInsideDir(upDir, thumbs)) UtilsFile.DeleteFile(upDir + thumbs);
                            }
                        }
                    }
                    break;
                // A send failure writes the exception text at once. msg stays empty, so the final
                // write adds nothing after it.
                case "emailsmtp":
                    try
                    {
                        ConfigEmailSmtp.SendEmail(UtilsRequest.QueryString("address"), "这是来自 " + ConfigBase.Entity.Host + " 的测试邮件", "这是测试邮件内容");
                    }
                    catch (Exception x)
                    {
                        UtilsRequest.Write(x.Message);
                    }
                    break;
                case "backpwd":
                    // Unlike the other actions, the member id comes from the posted form, not the
                    // query string.
                    DAL.Member.UpdatePwd(UtilsRequest.FormInt("id"));
                    break;
            }
        }

        //
        // === 路径是否位于目录内
        //
        private static bool IsInsideDir(string baseDir, string name)
        {
            try
            {
                // A null or empty base falls back to the process's current directory.
                string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
                // The name is joined by plain concatenation, so it lands inside the base only when
                // baseDir ends with a separator or the name starts with one.
                string fullPath = Path.GetFullPath((baseDir ?? string.Empty) + name);
                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                {
                    basePath += Path.DirectorySeparatorChar;
                }
                // The comparison ignores case, matching case-insensitive file systems.
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Any failure, such as GetFullPath rejecting the path, counts as outside, so the
                // file is left in place.
                return false;
            }
        }
    }
}
