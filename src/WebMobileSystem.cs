/*
 * On first load, passes Tag.Init the query value "s" plus ".html", with no fallback; for example,
 * s=help gives "help.html".
 */
using System;
using System.Web;
using System.Web.UI;

namespace peldarel.start
{
    public class WebMobileSystem : WebBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Tag.Init(UtilsRequest.QueryString("s") + ".html", false);
            }
        }
    }
}
