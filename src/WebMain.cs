/*
 * Renders <s>.html when that file exists in the current language's template folder and
 * <s>list.html otherwise. For example, s=about loads about.html if present, else aboutlist.html.
 */
namespace peldarel.start
{
    #region 引用命名空间
    using System;
    #endregion

    /// <summary>
    /// 栏目模版(非列表)
    /// </summary>
    public class WebMain : WebBase
    {
        protected void Page_Load(Object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //判断单页模板是否存在,不存在则载入列表模版
                if (UtilsFile.ExistsFile(MyTemplates.TemplatesPathLanguage(true) + UtilsRequest.QueryString("s") + ".html"))
                {
                    Tag.Init(UtilsRequest.QueryString("s") + ".html", true);
                }
                else
                {
                    Tag.Init(UtilsRequest.QueryString("s") + "list.html", true);
                }
            }
        }
    }
}
