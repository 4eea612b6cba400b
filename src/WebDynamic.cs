/*
 * Renders the template under include/ named by the url query value; for example, url=header.html
 * loads include/header.html. An empty value renders nothing.
 */
namespace peldarel.start
{
    #region 引用命名空间
    using System;
    #endregion

    /// <summary>
    /// 动态页面解析
    /// </summary>
    public class WebDynamic:WebBase
    {
        protected void Page_Load(Object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string url = UtilsRequest.QueryString("url");
                if (url != string.Empty) Tag.Init("include/" + url, true);
            }
        }
    }
}
