using System;

namespace peldarel.start
{
    /// <summary>
    /// Model网站配置(按语言保存；属性名不可与ModelConfigBase重复，后台会把两者合成一行)
    /// </summary>
    [Serializable]
    public class ModelConfigSystem : IConfig
    {
        #region WebName
        /// <summary>
        /// Like every field in this class it starts as string.Empty, so reading an instance that
        /// was never filled in gives empty strings rather than null.
        /// </summary>
        private string _WebName = string.Empty;
        /// <summary>
        /// 网站名称
        /// </summary>
        public string WebName
        {
            set { _WebName = value; }
            get { return _WebName; }
        }
        #endregion

        #region WebLogo
        private string _WebLogo = string.Empty;
        /// <summary>
        /// 网站LOGO(相对upfiles目录)
        /// </summary>
        public string WebLogo
        {
            set { _WebLogo = value; }
            get { return _WebLogo; }
        }
        #endregion

        #region WebLogos
        /// <summary>
        /// A separate single string from WebLogo, and nothing here ties the two values together.
        /// </summary>
        private string _WebLogos = string.Empty;
        /// <summary>
        /// 网站副LOGO(相对upfiles目录)
        /// </summary>
        public string WebLogos
        {
            set { _WebLogos = value; }
            get { return _WebLogos; }
        }
        #endregion

        #region MobileName
        private string _MobileName = string.Empty;
        /// <summary>
        /// 手机版网站名称
        /// </summary>
        public string MobileName
        {
            set { _MobileName = value; }
            get { return _MobileName; }
        }
        #endregion

        #region MobileLogo
        private string _MobileLogo = string.Empty;
        /// <summary>
        /// 手机版LOGO(相对upfiles目录)
        /// </summary>
        public string MobileLogo
        {
            set { _MobileLogo = value; }
            get { return _MobileLogo; }
        }
        #endregion

        #region Notice
        private string _Notice = string.Empty;
        /// <summary>
        /// 网站公告
        /// </summary>
        public string Notice
        {
            set { _Notice = value; }
            get { return _Notice; }
        }
        #endregion

        #region Copyright
        private string _Copyright = string.Empty;
        /// <summary>
        /// 版权信息
        /// </summary>
        public string Copyright
        {
            set { _Copyright = value; }
            get { return _Copyright; }
        }
        #endregion

        #region Statistics
        /// <summary>
        /// Statistics and Share hold raw snippet text exactly as entered, and nothing here escapes
        /// or checks that text.
        /// </summary>
        private string _Statistics = string.Empty;
        /// <summary>
        /// 统计代码
        /// </summary>
        public string Statistics
        {
            set { _Statistics = value; }
            get { return _Statistics; }
        }
        #endregion

        #region Share
        private string _Share = string.Empty;
        /// <summary>
        /// 分享代码
        /// </summary>
        public string Share
        {
            set { _Share = value; }
            get { return _Share; }
        }
        #endregion

        #region MetaTitle
        /// <summary>
        /// These three Meta fields have the same names as the per-article Meta properties on
        /// ModelModuleArticle but belong to a different class, so a site default and an article
        /// value never overwrite each other.
        /// </summary>
        private string _MetaTitle = string.Empty;
        /// <summary>
        /// 网站标题(SEO)
        /// </summary>
        public string MetaTitle
        {
            set { _MetaTitle = value; }
            get { return _MetaTitle; }
        }
        #endregion

        #region MetaKeywords
        private string _MetaKeywords = string.Empty;
        /// <summary>
        /// 网站关键词(SEO)
        /// </summary>
        public string MetaKeywords
        {
            set { _MetaKeywords = value; }
            get { return _MetaKeywords; }
        }
        #endregion

        #region MetaDescription
        private string _MetaDescription = string.Empty;
        /// <summary>
        /// 网站说明(SEO)
        /// </summary>
        public string MetaDescription
        {
            set { _MetaDescription = value; }
            get { return _MetaDescription; }
        }
        #endregion
    }
}
