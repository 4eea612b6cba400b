/*
 * With s=logout, logs out the member session and redirects to the site root. Any other s renders
 * member/<s>.html, so s=updatepwd loads member/updatepwd.html.
 */
namespace peldarel.start
{
    #region
    using System;
    #endregion

    /// <summary>
    /// 会员中心模板
    /// </summary>
    public class WebMember : WebBaseLogin
    {
        protected void Page_Load(Object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string strParam = UtilsRequest.QueryString("s");
                if (strParam == "logout")
                {
                    UserLogin.Logout("member");
                    Response.Redirect("~/");
                }
                else
                {
                    Tag.Init("member/" + UtilsRequest.QueryString("s") + ".html", true);
                }

            }
        }
    }
}
