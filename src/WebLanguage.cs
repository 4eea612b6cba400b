/*
 * Page class with an empty first-load handler, so its behaviour comes from WebBase and Page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace peldarel.start
{
    public class WebLanguage : WebBase
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
            }
        }
    }
}
