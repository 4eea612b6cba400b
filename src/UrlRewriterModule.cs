/*
 * Hooks three events of each ASP.NET request. At request start it ends requests from blocked IP
 * addresses, applies the main-domain redirect on the unrewritten path, then rewrites the path
 * using rules loaded from the base configuration file. Once session state is acquired it
 * initialises the language for WebBase pages. On an unhandled error it writes the system error
 * log.
 */
namespace peldarel.start
{
    #region 引用命名空间
    using System;
    using System.Web;
    #endregion

    /// <summary>
    /// 请求处理模块(web.config中system.web/httpModules注册):IP屏蔽、301跳转、URL重写、前台语言初始化、错误日志
    /// </summary>
    public class UrlRewriterModule : IHttpModule
    {
        /// <summary>
        /// 重写规则的缓存名称
        /// </summary>
        private const string _CacheName = "RewriterConfig";

        #region IHttpModule
        /// <summary>
        /// 注册请求事件
        /// </summary>
        /// <param name="app">当前应用程序</param>
        public void Init(HttpApplication app)
        {
            app.BeginRequest += new EventHandler(this.BeginRequest);
            app.PostAcquireRequestState += new EventHandler(this.PostAcquireRequestState);
            app.Error += new EventHandler(this.Error);
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

        #region 请求事件
        /// <summary>
        /// 请求开始:IP屏蔽,301跳转,按规则重写URL
        /// </summary>
        private void BeginRequest(object sender, EventArgs e)
        {
            HttpApplication app = (HttpApplication)sender;
            //屏蔽的IP:输出提示后结束请求
            if (ConfigBase.IPValidate(ConfigBase.Entity.IPList, UtilsRequest.IP()))
            {
                ConfigBase.IPValidate();
                // CompleteRequest skips the remaining events up to EndRequest, so no redirect,
                // rewrite or page handler runs for this request. The return is still needed
                // because CompleteRequest does not leave the current method.
                app.CompleteRequest();
                return;
            }
            //301跳转到主域名(用原始路径,须在重写之前)
            ConfigBase.Url301();
            //重写规则依赖基础配置文件
            UrlRewriter.UrlRewrite(RewriterConfiguration.GetConfig(_CacheName, Config.FilePath("ConfigBase")), app.Context.Request.Path, app.Context);
        }
        /// <summary>
        /// 执行页面之前:前台页面初始化语言(后台页面由AdminBase初始化)
        /// </summary>
        private void PostAcquireRequestState(object sender, EventArgs e)
        {
            HttpApplication app = (HttpApplication)sender;
            // The handler is mapped after BeginRequest, so this test sees the page chosen by the
            // rewritten path; other handler types are left alone.
            if (app.Context.Handler is WebBase) MyLanguages.Init();
        }
        /// <summary>
        /// 程序错误:写入错误日志
        /// </summary>
        private void Error(object sender, EventArgs e)
        {
            MyLog.SystemError();
        }
        #endregion
    }
}
