/*
 * Admin landing page: AdminIsLogin enforces login, and the load handler does no work.
 */
using System;
using peldarel.start.DAL;

namespace peldarel.start
{
    //后台默认页
    public class AdminDefault : AdminIsLogin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //非回发
            if (!this.IsPostBack)
            {
            }
        }
    }
}
