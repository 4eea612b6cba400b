/*
 * Renders the list template named by s plus list.html; for example, s=news from a four-part list
 * URL loads newslist.html.
 */
namespace peldarel.start
{
    #region 引用命名空间
    using System;
    #endregion


    /// <summary>
    /// 栏目模版(列表)
    /// </summary>
    public class WebList:WebBase
    {
        protected void Page_Load(Object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Tag.Init(UtilsRequest.QueryString("s") + "list.html", true);
            }
        }
    }
}
