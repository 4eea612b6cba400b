/*
 * On first load, redirects to the site domain when mobile is disabled in config, then calls
 * Tag.Init with "index.html".
 */
using System;
using System.Web;
using System.Web.UI;

namespace peldarel.start
{
    public class WebMobileIndex : WebBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (!ConfigBase.Entity.IsMobile) UtilsRequest.Redirect(ConfigBase.Domain);
                Tag.Init("index.html", false);
            }
        }
    }
}
