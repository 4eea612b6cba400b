/*
 * Requires an admin login before the shared admin initialisation runs for each page deriving from
 * this class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using peldarel.start.DAL;
using peldarel.start;

/// <summary>
///后台管理员判断是否登录页
/// </summary>
namespace peldarel.start
{
    public class AdminIsLogin : AdminBase
    {
        protected override void OnInit(EventArgs e)
        {
            //管理员需登录才能访问
            if (!UserLogin.IsLoginAdmin())
            {
                // The redirect keeps the current query string, and Response.Redirect(string) ends
                // the response, so base.OnInit is not reached.
                Response.Redirect("login.aspx" + UtilsRequest.UrlQuerys());
            }
            //初始化后台基类
            base.OnInit(e);
        }
    }
}
