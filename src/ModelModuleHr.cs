/*
 * Describes one recruitment posting: ID and language, title, headcount, role, location, posting
 * and closing dates, description, requirements, contact details, recommendation slots and
 * visibility. It derives from ModelModuleMenu directly rather than from ModelModuleCategory, so it
 * carries no category fields, and every property it declares starts with Hr. HrLanguage resolves
 * an unset value through MyLanguages.AdminGet() on each read, and all other properties are plain
 * storage with empty or true defaults.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// Model人才招聘
    /// </summary>
    [Serializable]
    public class ModelModuleHr : ModelModuleMenu
    {
        #region HrID
        /// <summary>
        /// Starts at 0 and is plain storage; nothing here assigns it.
        /// </summary>
        private int _HrID = 0;
        /// <summary>
        /// 招聘ID
        /// </summary>
        public int HrID
        {
            set { _HrID = value; }
            get { return _HrID; }
        }
        #endregion

        #region HrAboutID
        private int _HrAboutID = 0;
        /// <summary>
        /// 多语言同步的来源招聘ID
        /// </summary>
        public int HrAboutID
        {
            set { _HrAboutID = value; }
            get { return _HrAboutID; }
        }
        #endregion

        #region HrLanguage
        private string _HrLanguage = string.Empty;
        /// <summary>
        /// 语言(未设置时取后台当前语言)
        /// </summary>
        public string HrLanguage
        {
            set { _HrLanguage = value; }
            // Same fallback as CategoryLanguage: only the exact empty string triggers
            // MyLanguages.AdminGet(), which is evaluated on each read and never stored. A null
            // value is returned as null.
            get { return _HrLanguage != string.Empty ? _HrLanguage : MyLanguages.AdminGet(); }
        }
        #endregion

        #region HrTitle
        private string _HrTitle = string.Empty;
        /// <summary>
        /// 招聘标题
        /// </summary>
        public string HrTitle
        {
            set { _HrTitle = value; }
            get { return _HrTitle; }
        }
        #endregion

        #region HrNumber
        /// <summary>
        /// Kept as a string, so free wording or a range can be stored and no numeric check applies.
        /// </summary>
        private string _HrNumber = string.Empty;
        /// <summary>
        /// 招聘人数
        /// </summary>
        public string HrNumber
        {
            set { _HrNumber = value; }
            get { return _HrNumber; }
        }
        #endregion

        #region HrWork
        private string _HrWork = string.Empty;
        /// <summary>
        /// 工作岗位
        /// </summary>
        public string HrWork
        {
            set { _HrWork = value; }
            get { return _HrWork; }
        }
        #endregion

        #region HrAddress
        private string _HrAddress = string.Empty;
        /// <summary>
        /// 工作地点
        /// </summary>
        public string HrAddress
        {
            set { _HrAddress = value; }
            get { return _HrAddress; }
        }
        #endregion

        #region HrStartDate
        /// <summary>
        /// Both dates are strings with empty defaults. Nothing here parses them or checks that
        /// HrEndDate falls after HrStartDate.
        /// </summary>
        private string _HrStartDate = string.Empty;
        /// <summary>
        /// 发布时间
        /// </summary>
        public string HrStartDate
        {
            set { _HrStartDate = value; }
            get { return _HrStartDate; }
        }
        #endregion

        #region HrEndDate
        private string _HrEndDate = string.Empty;
        /// <summary>
        /// 到期时间
        /// </summary>
        public string HrEndDate
        {
            set { _HrEndDate = value; }
            get { return _HrEndDate; }
        }
        #endregion

        #region HrDes
        private string _HrDes = string.Empty;
        /// <summary>
        /// 岗位描述
        /// </summary>
        public string HrDes
        {
            set { _HrDes = value; }
            get { return _HrDes; }
        }
        #endregion

        #region HrAsk
        private string _HrAsk = string.Empty;
        /// <summary>
        /// 招聘要求
        /// </summary>
        public string HrAsk
        {
            set { _HrAsk = value; }
            get { return _HrAsk; }
        }
        #endregion

        #region HrName
        private string _HrName = string.Empty;
        /// <summary>
        /// 联系人
        /// </summary>
        public string HrName
        {
            set { _HrName = value; }
            get { return _HrName; }
        }
        #endregion

        #region HrEmail
        private string _HrEmail = string.Empty;
        /// <summary>
        /// 电子邮箱
        /// </summary>
        public string HrEmail
        {
            set { _HrEmail = value; }
            get { return _HrEmail; }
        }
        #endregion

        #region HrTel
        private string _HrTel = string.Empty;
        /// <summary>
        /// 联系电话
        /// </summary>
        public string HrTel
        {
            set { _HrTel = value; }
            get { return _HrTel; }
        }
        #endregion

        #region HrHot
        /// <summary>
        /// Several slot values are held in one comma-separated string, the same form used on
        /// articles and categories.
        /// </summary>
        private string _HrHot = string.Empty;
        /// <summary>
        /// 推荐位(逗号分隔)
        /// </summary>
        public string HrHot
        {
            set { _HrHot = value; }
            get { return _HrHot; }
        }
        #endregion

        #region HrOpen
        /// <summary>
        /// Defaults to true, so a new posting is shown until it is switched off.
        /// </summary>
        private bool _HrOpen = true;
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool HrOpen
        {
            set { _HrOpen = value; }
            get { return _HrOpen; }
        }
        #endregion
    }
}
