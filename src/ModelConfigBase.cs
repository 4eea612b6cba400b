/*
 * Holds the site configuration that ConfigBase loads from its file and caches. It is mostly plain
 * settable properties with defaults. Host and MobileHost go through UtilsRequest.Host when set,
 * and Domain and MobileDomain have no setter, so they are worked out from those hosts each time
 * they are read. The IP, redirect, key and log settings are read by ConfigBase and MyLog.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// Model基础配置
    /// </summary>
    [Serializable]
    public class ModelConfigBase : IConfig
    {
        #region DataBaseName
        /// <summary>
        /// Empty by default.
        /// </summary>
        private string _DataBaseName = "";
        /// <summary>
        /// 数据库名称
        /// </summary>
        public string DataBaseName
        {
            set { _DataBaseName = value; }
            get { return _DataBaseName; }
        }
        #endregion

        #region Host
        private string _Host = string.Empty;
        /// <summary>
        /// 主机名(为空时取当前请求的主机名)
        /// </summary>
        public string Host
        {
            // The value is passed through UtilsRequest.Host before it is stored.
            set { _Host = UtilsRequest.Host(value); }
            // An empty stored host falls back to the host of the current request, so the result
            // changes from request to request; a stored host is returned lowercased.
            get { return _Host == string.Empty ? UtilsRequest.Host() : _Host.ToLower(); }
        }
        #endregion

        #region Domain
        /// <summary>
        /// 域名
        /// </summary>
        public string Domain
        {
            // Has no setter and is worked out from Host on every read, so it follows the current
            // request when Host is empty.
            get { return UtilsRequest.Domain(Host); }
        }
        #endregion

        #region IsMobile
        private bool _IsMobile = false;
        /// <summary>
        /// 是否启用移动版
        /// </summary>
        public bool IsMobile
        {
            set { _IsMobile = value; }
            get { return _IsMobile; }
        }
        #endregion

        #region MobileHost
        private string _MobileHost = string.Empty;
        /// <summary>
        /// 移动端主机名
        /// </summary>
        public string MobileHost
        {
            set { _MobileHost = UtilsRequest.Host(value); }
            // Returned lowercased with no fallback, so an empty value stays empty, which is the
            // case MobileDomain checks for.
            get { return _MobileHost.ToLower(); }
        }
        #endregion

        #region MobileDomain
        /// <summary>
        /// 移动端域名(没有移动端主机名时取主域名下的移动版路径)
        /// </summary>
        public string MobileDomain
        {
            // With no mobile host, the result is the main domain with "m/" appended, the same text
            // as ConfigBase._MobilePath; otherwise the mobile host is converted with
            // UtilsRequest.Domain.
            get { return MobileHost == string.Empty ? Domain + "m/" : UtilsRequest.Domain(MobileHost); }
        }
        #endregion

        #region TemplatesItem
        private string _TemplatesItem = string.Empty;
        /// <summary>
        /// 模板
        /// </summary>
        public string TemplatesItem
        {
            set { _TemplatesItem = value; }
            get { return _TemplatesItem; }
        }
        #endregion

        #region TemplatesMobileItem
        private string _TemplatesMobileItem = string.Empty;
        /// <summary>
        /// 移动版模板
        /// </summary>
        public string TemplatesMobileItem
        {
            set { _TemplatesMobileItem = value; }
            get { return _TemplatesMobileItem; }
        }
        #endregion

        #region Url301
        /// <summary>
        /// Semicolon-separated host names; ConfigBase.Url301 compares each one as written against
        /// the lowercased request host.
        /// </summary>
        private string _Url301 = string.Empty;
        /// <summary>
        /// 需要301跳转的主机名(分号分隔)
        /// </summary>
        public string Url301
        {
            set { _Url301 = value; }
            get { return _Url301; }
        }
        #endregion

        #region UrlType
        private string _UrlType = string.Empty;
        /// <summary>
        /// 链接类型
        /// </summary>
        public string UrlType
        {
            set { _UrlType = value; }
            get { return _UrlType; }
        }
        #endregion

        #region CDKey
        /// <summary>
        /// Compared by ConfigBase.CDKeyValidate with the key derived from the request host.
        /// </summary>
        private string _CDKey = "";
        /// <summary>
        /// 授权密钥
        /// </summary>
        public string CDKey
        {
            set { _CDKey = value; }
            get { return _CDKey; }
        }
        #endregion

        #region IsTemplatesItem
        private bool _IsTemplatesItem = false;
        /// <summary>
        /// 是否启用模板
        /// </summary>
        public bool IsTemplatesItem
        {
            set { _IsTemplatesItem = value; }
            get { return _IsTemplatesItem; }
        }
        #endregion

        #region IsTemplatesMobileItem
        private bool _IsTemplatesMobileItem = false;
        /// <summary>
        /// 是否启用移动版模板
        /// </summary>
        public bool IsTemplatesMobileItem
        {
            set { _IsTemplatesMobileItem = value; }
            get { return _IsTemplatesMobileItem; }
        }
        #endregion

        #region LogError
        /// <summary>
        /// Gates MyLog.SystemError; while false, no error is written to the log file.
        /// </summary>
        private bool _LogError = false;
        /// <summary>
        /// 是否记录错误日志
        /// </summary>
        public bool LogError
        {
            set { _LogError = value; }
            get { return _LogError; }
        }
        #endregion

        #region IndexCache
        /// <summary>
        /// Defaults to 0.
        /// </summary>
        private int _IndexCache = 0;
        /// <summary>
        /// 首页缓存
        /// </summary>
        public int IndexCache
        {
            set { _IndexCache = value; }
            get { return _IndexCache; }
        }
        #endregion

        #region IPLockedCount
        /// <summary>
        /// Defaults to 5.
        /// </summary>
        private int _IPLockedCount = 5;
        /// <summary>
        /// IP锁定次数
        /// </summary>
        public int IPLockedCount
        {
            set { _IPLockedCount = value; }
            get { return _IPLockedCount; }
        }
        #endregion

        #region IPList
        /// <summary>
        /// Comma-separated entries of dot-separated segments, where "*" matches the rest of an
        /// address; parsed by ConfigBase.IPValidate.
        /// </summary>
        private string _IPList = "";
        /// <summary>
        /// 屏蔽的IP列表
        /// </summary>
        public string IPList
        {
            set { _IPList = value; }
            get { return _IPList; }
        }
        #endregion

        #region IPText
        /// <summary>
        /// Text written by ConfigBase.IPValidate() when the visitor's IP is in the block list.
        /// </summary>
        private string _IPText = "IP已被屏蔽。您当前的IP被屏蔽中,网站暂时不可访问。如有疑问请联系网站管理员,获取访问权限。";
        /// <summary>
        /// IP被屏蔽时的提示
        /// </summary>
        public string IPText
        {
            set { _IPText = value; }
            get { return _IPText; }
        }
        #endregion
    }
}
