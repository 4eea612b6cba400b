/*
 * Holds serializable site settings: an install flag, a cross-domain flag and three language
 * strings. Every member is a plain property with a backing field, and no value is checked or
 * converted.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// Model配置设置
    /// </summary>
    /// <remarks>Entity,Enum>Model</remarks>
    [Serializable]
    public class ModelConfigSetting : IConfig
    {
        #region IsInstall
        /// <summary>
        /// False by default, so a new instance reports the site as not started.
        /// </summary>
        private bool _IsInstall = false;
        /// <summary>
        /// 是否启动
        /// </summary>
        public bool IsInstall
        {
            set { _IsInstall = value; }
            get { return _IsInstall; }
        }
        #endregion

        #region IsXss
        private bool _IsXss = false;
        /// <summary>
        /// 是否跨域。图片要HTTP
        /// </summary>
        public bool IsXss
        {
            set { _IsXss = value; }
            get { return _IsXss; }
        }
        #endregion

        #region LanguageDef
        private string _languagedef = string.Empty;
        /// <summary>
        /// 默认语言版本
        /// </summary>
        public string LanguageDef
        {
            set { _languagedef = value; }
            get { return _languagedef; }
        }
        #endregion

        #region Languages
        /// <summary>
        /// Stored as a single string; nothing here splits or checks it against LanguageDef.
        /// </summary>
        private string _languages = string.Empty;
        /// <summary>
        /// 语言版本
        /// </summary>
        public string Languages
        {
            set { _languages = value; }
            get { return _languages; }
        }
        #endregion

        #region LanguageText
        private string _LanguageText = string.Empty;
        /// <summary>
        /// 语言版本描述
        /// </summary>
        public string LanguageText
        {
            set { _LanguageText = value; }
            get { return _LanguageText; }
        }
        #endregion

    
    }
}
