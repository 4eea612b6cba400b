/*
 * Renders the search results template named by s plus search.html; for example, s=product loads
 * productsearch.html.
 */
namespace peldarel.start
{
    #region 引用命名空间
    using System;
    #endregion

    /// <summary>
    /// 搜索结果模版
    /// </summary>
    public class WebSearch : WebBase
    {
        protected void Page_Load(Object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Tag.Init(UtilsRequest.QueryString("s") + "search.html", true);
            }
        }
    }
}
