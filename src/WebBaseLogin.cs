/*
 * Before normal initialization, visitors who are not logged-in members are redirected to the login
 * URL, which is given the current raw URL minus its first character.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace peldarel.start
{
    public class WebBaseLogin : WebBase
    {
        protected override void OnInit(EventArgs e)
        {
            if (!UserLogin.IsLoginMember())
            {
                string url = UtilsRequest.UrlRaw();
                Response.Redirect(TagUrl.UrlLogin(UtilsString.StartCharClear(url)));
            }
            base.OnInit(e);
        }
    }
}
