/*
 * On first load, uses "s.html" when that file exists in the mobile template folder and otherwise
 * falls back to "slist.html". For example, s=about tries "about.html" and then "aboutlist.html".
 */
using System;
using System.Web;
using System.Web.UI;

namespace peldarel.start
{
    public class WebMobileMain : WebBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (UtilsFile.ExistsFile(MyTemplates.TemplatesPathLanguage(false) + UtilsRequest.QueryString("s") + ".html"))
                    Tag.Init(UtilsRequest.QueryString("s") + ".html", false);
                else
                    Tag.Init(UtilsRequest.QueryString("s") + "list.html", false);
            }
        }
    }
}
