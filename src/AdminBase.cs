/*
 * Admin pages that inherit this class switch to the separate admin language setup before normal
 * page initialisation.
 */
using System;
using peldarel.start.DAL;

namespace peldarel.start
{
    //后台基类
    public class AdminBase : System.Web.UI.Page
    {
        protected override void OnInit(EventArgs e)
        {
            //后台独立语言环境
            MyLanguages.AdminInit();
            base.OnInit(e);
        }
    }
}
