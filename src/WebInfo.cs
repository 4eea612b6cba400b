/*
 * Renders the detail template named by s plus info.html; for example, /news-id5.html gives s=news,
 * which loads newsinfo.html.
 */
namespace peldarel.start
{
    #region 引用命名空间
    using System;
    #endregion

    /// <summary>
    /// 内容模版
    /// </summary>
    public class WebInfo : WebBase
    {
        protected void Page_Load(Object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Tag.Init(UtilsRequest.QueryString("s") + "info.html", true);
            }
        }
    }
}
