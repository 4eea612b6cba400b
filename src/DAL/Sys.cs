/*
 * Site-wide maintenance for the admin area. TSql runs one SQL statement taken from the "TSQL" form
 * field and returns either an affected-row message or an HTML table of the results. InitData
 * empties a fixed set of tables and resets their autonumber seeds. It also removes admin accounts
 * whose UserOpen is False. InitUpfiles recreates the upload directory empty. InitWebSite deletes
 * every entry in the site root that is not on a fixed keep-list.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.IO;
using System.Web;

namespace peldarel.start.DAL
{
    /// <summary>
    ///	系统通用数据访问类
    /// </summary>
    public class Sys
    {
        public static string TSql()
        {
            // The lowered, left-trimmed copy is used only to pick the statement kind. The original
            // text is what gets executed.
            string tsql = UtilsRequest.FormString("TSQL"), sql = tsql.ToLower().TrimStart();
            string msg = string.Empty;
            // The prefixes must match exactly, for example "insert into " with single spaces.
            // Other statements fall through to the "select " test.
            if (sql.StartsWith("update ") || sql.StartsWith("delete ") || sql.StartsWith("insert into "))
            {
                msg = string.Format("SQL语句执行成功,共 {0} 条纪录被影响!", DBAccess.ExecuteNonQueryInt(tsql));
            }
            else if (sql.IndexOf("select ") > -1)
            {
                DataTable dt = DBAccess.ResultDataTable(tsql);
                StringBuilder sb = new StringBuilder();
                if (dt == null || dt.Rows.Count == 0)
                {
                    sb.AppendFormat("<table ><tr><td><strong style='color: Green;'>SQL语句执行成功:查询无结果!</strong></td></tr></table>");
                }
                else
                {
                    sb.Append("<table ><tr><td><strong style='color: Green;'>SQL语句执行成功,查询结果如下:</strong></td></tr></table>");
                    sb.Append("<table>");
                    sb.Append("<tr>");
                    foreach (DataColumn dc in dt.Columns)
                        sb.AppendFormat("<td>{0}</td>", HttpUtility.HtmlEncode(dc.ColumnName));
                    sb.Append("</tr>");

                    foreach (DataRow dr in dt.Rows)
                    {
                        sb.Append("<tr>");
                        foreach (object di in dr.ItemArray)
                            sb.AppendFormat("<td>{0}</td>", HttpUtility.HtmlEncode(di.ToString()));
                        sb.Append("</tr>");
                    }
                    sb.Append("</table>");
                }
                msg = sb.ToString();
            }
            return msg;
        }

        /// <summary>
        /// 初始化指定类型的数据
        /// </summary>
        public static bool InitData(string type)
        {
            string[] tables = null;
            string[] cols = null;
            // Any type other than "init" or "initdata" leaves tables null, so nothing is deleted,
            // yet true is still returned.
            switch (type)
            {
                case "init":
                    // "init" lists 29 tables, and "initdata" lists 22, leaving out ModuleMenu and
                    // all Sys* tables. cols is parallel to tables: cols[i] names the autonumber
                    // column of tables[i], so both arrays must be edited together.
                    tables = new string[] { "Member", "MemberCollection", "ModuleArticle", "ModuleBrand", "ModuleCategory", "ModuleFile", "ModuleHot", "ModuleHr", "ModuleHrBio", "ModuleLeave", "ModuleMenu", "ModuleMessage", "ModuleNews", "ModuleProduct", "ModuleReview", "ShopAddress", "ShopCart", "ShopCountry", "ShopCurrency", "ShopIndent", "ShopIndentProduct", "ShopLogistics", "ShopPayment", "SysAdv", "SysCategory", "SysLink", "SysVote", "SysGather", "SysGatherInfo" };
                    cols = new string[] { "UserID", "CID", "ID", "BrandID", "CategoryID", "ID", "HotKey", "HrID", "BioID", "ID", "MenuID", "MsgID", "ID", "ID", "ReviewID", "AID", "CartID", "CountryID", "CurrencyID", "IndentID", "CartID", "LogisticsID", "PaymentID", "AdvID", "CategoryID", "LinkID", "VoteID", "GatherID", "GatherInfoID" };
                    break;
                case "initdata":
                    tables = new string[] { "Member", "MemberCollection", "ModuleArticle", "ModuleBrand", "ModuleCategory", "ModuleFile", "ModuleHot", "ModuleHr", "ModuleHrBio", "ModuleLeave", "ModuleMessage", "ModuleNews", "ModuleProduct", "ModuleReview", "ShopAddress", "ShopCart", "ShopCountry", "ShopCurrency", "ShopIndent", "ShopIndentProduct", "ShopLogistics", "ShopPayment" };
                    cols = new string[] { "UserID", "CID", "ID", "BrandID", "CategoryID", "ID", "HotKey", "HrID", "BioID", "ID", "MsgID", "ID", "ID", "ReviewID", "AID", "CartID", "CountryID", "CurrencyID", "IndentID", "CartID", "LogisticsID", "PaymentID" };
                    break;
            }
            if (tables != null && tables.Length > 0)
            {
                // Only admin accounts with UserOpen=False are removed. Enabled accounts survive
                // either reset.
                DBAccess.ExecuteNonQueryInt(string.Format("DELETE FROM {0} WHERE UserOpen=False", DAL.AdminUser.TableName));
                int i = 0;
                foreach (string table in tables)
                {
                    DBAccess.ExecuteNonQuery(string.Format("DELETE FROM {0}", table));
                    // COUNTER (1,1) is Access DDL that restarts the autonumber at 1 with step 1.
                    // Because the table was emptied first, new rows start again at id 1.
                    DBAccess.ExecuteNonQuery(string.Format("ALTER TABLE {0} ALTER COLUMN [{1}] COUNTER (1,1)", table, cols[i]));
                    i++;
                }

            }
            return true;
        }

        public static void InitUpfiles()
        {
            // The whole upload directory is removed and then recreated empty.
            UtilsFile.DeleteDir(ConfigBase.UpfilesDir());
            UtilsFile.CreateDir(ConfigBase.UpfilesDir());
        }

        public static void InitWebSite()
        {
            string Path = UtilsRequest.UrlDir();
            DirectoryInfo di = new DirectoryInfo(UtilsRequest.MapPath());
            DirectoryInfo[] diDir = di.GetDirectories();
            foreach (DirectoryInfo diInfo in diDir)
                if (!(",admins,app_data,bin,style,templates,upfiles,web," + Path + ",").Contains("," + diInfo.Name.ToLower() + ","))
                    Directory.Delete(diInfo.FullName, true);
            FileInfo[] fiFile = di.GetFiles();
            foreach (FileInfo fiInfo in fiFile)
                if (!",ajax.aspx,checkout.aspx,default.aspx,web.config,robots.txt,remark.txt,favicon.ico,".Contains("," + fiInfo.Name.ToLower() + ","))
                    File.Delete(fiInfo.FullName);
        }
    }
}
