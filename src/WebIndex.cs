/*
 * Stores a posted m value in the mobile cookie. When that cookie is absent, the config allows it
 * and the client looks mobile, it redirects to the mobile domain. If IndexCache is positive and
 * CacheIndex exists, it writes the cached HTML; otherwise it renders index.html.
 */
namespace peldarel.start
{
    #region 引用命名空间
    using System;
    #endregion
    /// <summary>
    /// 网站首页
    /// </summary>
    public class WebIndex : WebBase
    {
        protected void Page_Load(Object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //传递m参数表示访问是否用手机,0表示否,1表示是,以此保存到cookie中
                if (UtilsRequest.QueryString("m") != string.Empty) UtilsCookie.Add("mobile", UtilsRequest.QueryString("m"),0);
                //cookie中未保存访问方式时，则执行以下操作
                if (!UtilsCookie.Exists("mobile"))
                {
                    //网站配置是否跳转到手机端页面 && 客户端当前请求http header信息是否是移动端访问,是手机端访问时对其跳转
                    if (ConfigBase.Entity.IsMobile && UtilsRequest.IsMobile()) UtilsRequest.Redirect(ConfigBase.DomainMobile);
                }
                //首页缓存时间
                if (ConfigBase.Entity.IndexCache > 0)
                {
                    //判断首页缓存是否存在
                    if (UtilsCache.Exists("CacheIndex"))
                    {
                        //存在则输出缓存的HTML代码
                        UtilsRequest.Write(UtilsCache.Value("CacheIndex").ToString());
                    }
                    else
                    {
                        //不存在则输出模板HTML
                        Tag.Init("index.html", true);
                    }
                }
                else
                {
                    //不缓存首页,直接输出模板
                    Tag.Init("index.html", true);
                }
            }
        }
    }
}
