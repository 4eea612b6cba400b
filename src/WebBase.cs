/*
 * Base page class for the site's pages; OnInit only forwards to Page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace peldarel.start
{
    public class WebBase : System.Web.UI.Page
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }
    }
}
