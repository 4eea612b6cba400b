/*
 * Extends ModelModuleCategory with the fields of a single content item, so one object carries both
 * the item's own data and every inherited category field, including CategoryID and UserID. The
 * item fields sit beside their category counterparts under shorter names, for example ID beside
 * CategoryID, AboutID beside CategoryAboutID, and Hot beside CategoryHot. Language behaves like
 * CategoryLanguage and resolves an unset value through MyLanguages.AdminGet() on each read. All
 * other properties are plain storage with empty, zero or true defaults.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// Model单篇文章(新闻、下载、产品的共同字段)
    /// </summary>
    [Serializable]
    public class ModelModuleArticle : ModelModuleCategory
    {
        #region ID
        /// <summary>
        /// Starts at 0 and is kept separate from the inherited CategoryID, so an instance holds
        /// both numbers independently.
        /// </summary>
        private int _ID = 0;
        /// <summary>
        /// 信息ID
        /// </summary>
        public int ID
        {
            set { _ID = value; }
            get { return _ID; }
        }
        #endregion

        #region AboutID
        private int _AboutID = 0;
        /// <summary>
        /// 多语言同步的来源信息ID
        /// </summary>
        public int AboutID
        {
            set { _AboutID = value; }
            get { return _AboutID; }
        }
        #endregion

        #region Language
        /// <summary>
        /// Empty means "not set", and the getter relies on that to choose the fallback.
        /// </summary>
        private string _Language = string.Empty;
        /// <summary>
        /// 语言(未设置时取后台当前语言)
        /// </summary>
        public string Language
        {
            set { _Language = value; }
            // The fallback is evaluated on every read and never written back, so the result
            // follows whatever MyLanguages.AdminGet() returns at that moment. Only the exact empty
            // string triggers the fallback, so a stored null comes back as null.
            get { return _Language != string.Empty ? _Language : MyLanguages.AdminGet(); }
        }
        #endregion

        #region Title
        private string _Title = string.Empty;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            set { _Title = value; }
            get { return _Title; }
        }
        #endregion

        #region Short
        private string _Short = string.Empty;
        /// <summary>
        /// 短标题
        /// </summary>
        public string Short
        {
            set { _Short = value; }
            get { return _Short; }
        }
        #endregion

        #region Image
        private string _Image = string.Empty;
        /// <summary>
        /// 封面图片
        /// </summary>
        public string Image
        {
            set { _Image = value; }
            get { return _Image; }
        }
        #endregion

        #region Remark
        private string _Remark = string.Empty;
        /// <summary>
        /// 简短说明
        /// </summary>
        public string Remark
        {
            set { _Remark = value; }
            get { return _Remark; }
        }
        #endregion

        #region Content
        private string _Content = string.Empty;
        /// <summary>
        /// 详细内容
        /// </summary>
        public string Content
        {
            set { _Content = value; }
            get { return _Content; }
        }
        #endregion

        #region MetaTitle
        private string _MetaTitle = string.Empty;
        /// <summary>
        /// 网页标题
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
        /// 网页关键词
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
        /// 网页说明
        /// </summary>
        public string MetaDescription
        {
            set { _MetaDescription = value; }
            get { return _MetaDescription; }
        }
        #endregion

        #region Hot
        /// <summary>
        /// The comma-separated values are stored as one string, and nothing here splits or trims
        /// them.
        /// </summary>
        private string _Hot = string.Empty;
        /// <summary>
        /// 推荐位置(逗号分隔)
        /// </summary>
        public string Hot
        {
            set { _Hot = value; }
            get { return _Hot; }
        }
        #endregion

        #region Open
        /// <summary>
        /// Defaults to true, so a new item is shown unless it is switched off.
        /// </summary>
        private bool _Open = true;
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool Open
        {
            set { _Open = value; }
            get { return _Open; }
        }
        #endregion

        #region Sort
        private int _Sort = 0;
        /// <summary>
        /// 推荐排序(推荐列表中取自ModuleHot)
        /// </summary>
        public int Sort
        {
            set { _Sort = value; }
            get { return _Sort; }
        }
        #endregion

        #region Gather
        private string _Gather = string.Empty;
        /// <summary>
        /// 采集来源网址
        /// </summary>
        public string Gather
        {
            set { _Gather = value; }
            get { return _Gather; }
        }
        #endregion

        #region CategoryIDS
        /// <summary>
        /// Kept separate from the single inherited CategoryID; both can be set, and this class does
        /// not keep them consistent with each other.
        /// </summary>
        private string _CategoryIDS = string.Empty;
        /// <summary>
        /// 多选类别ID(逗号分隔)
        /// </summary>
        public string CategoryIDS
        {
            set { _CategoryIDS = value; }
            get { return _CategoryIDS; }
        }
        #endregion
    }
}
