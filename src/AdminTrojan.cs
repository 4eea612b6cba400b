/*
 * Shared base for both setup pages: it renders the standalone shell page and implements the save
 * and reset handlers that those pages dispatch to by query type. Each handler returns HTML from
 * MyControls.SubmitMessage, built from a boolean result.
 */
using System;
using System.Text;
using peldarel.start.DAL;
using System.Data.OleDb;

namespace peldarel.start
{
    //后台安装初始化
    public class AdminTrojan : AdminBase
    {
        #region 方法

        //页面HTML
        protected string PageHtml(string type)
        {
            // The shell holds only an empty #install container inside a form, plus decoration, and
            // the startup call chosen below runs on document ready.
            StringBuilder sb = new StringBuilder();
            sb.Append("<!DOCTYPE html>");
            sb.Append("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
            sb.Append("<head>");
            sb.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            sb.Append("<title>系统安装初始化界面</title>");
            sb.Append("<link href=\"style/css/common.css\" rel=\"stylesheet\" type=\"text/css\" />");
            sb.Append("<link href=\"style/css/login.css\" rel=\"stylesheet\" type=\"text/css\" />");
            sb.Append("<script type=\"text/javascript\" src=\"style/js/jquery-1.8.2.min.js\"></script>");
            sb.Append("<script type=\"text/javascript\" src=\"style/js/login.js\"></script>");
            sb.Append("<script type=\"text/javascript\" src=\"style/js/install.js\"></script>");
            sb.Append("<script type=\"text/javascript\">$(document).ready(function () {");
            // "install" starts with the client Permit() call and "cdkey" with Install(); any other
            // type adds no startup call.
            switch (type)
            {
                case "install":
                    sb.Append("Permit();");
                    break;
                case "cdkey":
                    sb.Append("Install();");
                    break;
            }
            sb.Append("});</script>");

            sb.Append("</head>");

            sb.Append("<body id=\"loginBody\">");
            sb.Append("<form id=\"myformadu\"><div id=\"install\"></div></form>");
            sb.Append("<div class=\"loginTop\"></div>");
            sb.Append("<div class=\"loginTop\"></div>");
            sb.Append("<div id=\"cloudBody\">");
            sb.Append("<div id=\"cloud1\" class=\"cloud\"></div>");
            sb.Append("<div id=\"cloud2\" class=\"cloud\"></div>");
            sb.Append("<div id=\"cloud3\" class=\"cloud\"></div>");
            sb.Append("</div>");

            sb.Append("</body>");
            sb.Append("</html>");
            return sb.ToString();
        }

        //保存设置
        protected string SubmitSys()
        {
            // Non-POST requests get a failure message and nothing is saved.
            if (UtilsRequest.IsPost())
            {
                //保存系统配置
                bool isSave = Config.SaveConfigBase(4);
                // The call sits to the left of &&, so SaveConfigSetting(4) still runs when
                // SaveConfigBase(4) failed, and the result is true only if both succeeded.
                isSave = Config.SaveConfigSetting(4) && isSave;
                return MyControls.SubmitMessage(isSave, @"保存设置成功!", @"保存设置失败!!");
            }
            else
            {
                return MyControls.SubmitMessage(false, "", @"非法提交!!");
            }
        }

        //更改管理员
        protected string SubmitAdminUser()
        {
            if (UtilsRequest.IsPost())
            {
                // Passes the posted UserAccount and UserPwd values to AdminUser.VipInit and
                // reports its result.
                return MyControls.SubmitMessage(AdminUser.VipInit(UtilsRequest.FormString("UserAccount"), UtilsRequest.FormString("UserPwd")), @"更改管理员账户成功!", @"更改管理员账户失败!!");
            }
            else
            {
                return MyControls.SubmitMessage(false, "", @"非法提交!!");
            }
        }

        //一键清除，重新建站
        protected string SubmitInit(string type)
        {
            // Callers pass "init" or "initdata". Upload cleanup and the website rebuild run only
            // after InitData succeeds, and the message reflects InitData alone.
            bool isInit = Sys.InitData(type);
            if (isInit)
            {
                Sys.InitUpfiles();
                Sys.InitWebSite();
            }
            return MyControls.SubmitMessage(isInit, @"初始化数据库成功!", @"初始化数据库失败!!");
        }

        //生成XML
        protected string SubmitXml()
        {
            if (UtilsRequest.IsPost())
            {
                // Saves the posted feature settings through ConfigSiteMaps.Save.
                return MyControls.SubmitMessage(ConfigSiteMaps.Save(), @"保存设置成功!", @"保存设置成功失败!!");
            }
            else
            {
                return MyControls.SubmitMessage(false, "", @"非法提交!!");
            }
        }
        #endregion
    }
}
