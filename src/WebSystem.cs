/*
 * Renders the system page template <s>.html. The rewrite rules map names such as login to s=login,
 * which loads login.html.
 */
namespace peldarel.start
{
    #region 引用命名空间
    using System;
    #endregion

    /// <summary>
    /// 系统单页面模版（列如：登陆页面,会员推荐页面,订单完成页面,网站地图页面等）
    /// </summary>
    public class WebSystem : WebBase
    {
        protected void Page_Load(Object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Tag.Init(UtilsRequest.QueryString("s") + ".html", true);
            }
        }
    }
}
