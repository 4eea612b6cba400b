/*
 * Extends ModelModuleMenu with the fields of one category node: ID and language, a parent link,
 * display texts, images and an attachment, three lists of related item IDs, SEO values, a sort
 * order, visibility and a member ID. Categories form a tree through CategoryTopID.
 * CategoryLanguage is the only property with logic: it resolves an unset value through
 * MyLanguages.AdminGet() on each read. ModelModuleArticle inherits from this class, so every
 * member declared here also appears on article objects.
 */
using System;

namespace peldarel.start
{
    /// <summary>
    /// Model栏目分类
    /// </summary>
    [Serializable]
    public class ModelModuleCategory : ModelModuleMenu
    {
        #region CategoryID
        /// <summary>
        /// Starts at 0. On an article instance this field sits beside the article's own ID.
        /// </summary>
        private int _CategoryID = 0;
        /// <summary>
        /// 分类ID
        /// </summary>
        public int CategoryID
        {
            set { _CategoryID = value; }
            get { return _CategoryID; }
        }
        #endregion

        #region CategoryAboutID
        /// <summary>
        /// Starts at 0 and is plain storage with no link checked here.
        /// </summary>
        private int _CategoryAboutID = 0;
        /// <summary>
        /// 多语言同步的来源分类ID
        /// </summary>
        public int CategoryAboutID
        {
            set { _CategoryAboutID = value; }
            get { return _CategoryAboutID; }
        }
        #endregion

        #region CategoryLanguage
        /// <summary>
        /// Empty means "not set", and the getter below relies on that.
        /// </summary>
        private string _CategoryLanguage = string.Empty;
        /// <summary>
        /// 语言(未设置时取后台当前语言)
        /// </summary>
        public string CategoryLanguage
        {
            set { _CategoryLanguage = value; }
            // Only the exact empty string triggers the MyLanguages.AdminGet() fallback, which is
            // re-evaluated on each read and never stored. A null value is returned as null.
            get { return _CategoryLanguage != string.Empty ? _CategoryLanguage : MyLanguages.AdminGet(); }
        }
        #endregion

        #region CategoryTopID
        /// <summary>
        /// Only the value 0 has a fixed meaning here, and nothing checks that any other value
        /// matches an existing category.
        /// </summary>
        private int _CategoryTopID = 0;
        /// <summary>
        /// 上级分类ID，为0时是顶级分类
        /// </summary>
        public int CategoryTopID
        {
            set { _CategoryTopID = value; }
            get { return _CategoryTopID; }
        }
        #endregion

        #region CategoryName
        private string _CategoryName = string.Empty;
        /// <summary>
        /// 分类名称
        /// </summary>
        public string CategoryName
        {
            set { _CategoryName = value; }
            get { return _CategoryName; }
        }
        #endregion

        #region CategoryShort
        private string _CategoryShort = string.Empty;
        /// <summary>
        /// 分类短名称
        /// </summary>
        public string CategoryShort
        {
            set { _CategoryShort = value; }
            get { return _CategoryShort; }
        }
        #endregion

        #region CategoryTColor
        /// <summary>
        /// Stored as free text with no colour format enforced.
        /// </summary>
        private string _CategoryTColor = string.Empty;
        /// <summary>
        /// 分类名称颜色
        /// </summary>
        public string CategoryTColor
        {
            set { _CategoryTColor = value; }
            get { return _CategoryTColor; }
        }
        #endregion

        #region CategoryImage
        private string _CategoryImage = string.Empty;
        /// <summary>
        /// 分类图片
        /// </summary>
        public string CategoryImage
        {
            set { _CategoryImage = value; }
            get { return _CategoryImage; }
        }
        #endregion

        #region CategoryImageAdv
        private string _CategoryImageAdv = string.Empty;
        /// <summary>
        /// 分类广告图片
        /// </summary>
        public string CategoryImageAdv
        {
            set { _CategoryImageAdv = value; }
            get { return _CategoryImageAdv; }
        }
        #endregion

        #region CategoryZip
        /// <summary>
        /// A single attachment reference held as one string, unlike the three ID lists below.
        /// </summary>
        private string _CategoryZip = string.Empty;
        /// <summary>
        /// 分类附件下载
        /// </summary>
        public string CategoryZip
        {
            set { _CategoryZip = value; }
            get { return _CategoryZip; }
        }
        #endregion

        #region CategoryFileIDS
        /// <summary>
        /// Each of the three related-ID lists is one comma-joined string rather than a collection,
        /// so adding or removing an ID means rewriting the whole text.
        /// </summary>
        private string _CategoryFileIDS = string.Empty;
        /// <summary>
        /// 相关下载ID(逗号分隔)
        /// </summary>
        public string CategoryFileIDS
        {
            set { _CategoryFileIDS = value; }
            get { return _CategoryFileIDS; }
        }
        #endregion

        #region CategoryNewsIDS
        private string _CategoryNewsIDS = string.Empty;
        /// <summary>
        /// 相关新闻ID(逗号分隔)
        /// </summary>
        public string CategoryNewsIDS
        {
            set { _CategoryNewsIDS = value; }
            get { return _CategoryNewsIDS; }
        }
        #endregion

        #region CategoryProductIDS
        private string _CategoryProductIDS = string.Empty;
        /// <summary>
        /// 相关产品ID(逗号分隔)
        /// </summary>
        public string CategoryProductIDS
        {
            set { _CategoryProductIDS = value; }
            get { return _CategoryProductIDS; }
        }
        #endregion

        #region CategoryRemark
        private string _CategoryRemark = string.Empty;
        /// <summary>
        /// 分类简短说明
        /// </summary>
        public string CategoryRemark
        {
            set { _CategoryRemark = value; }
            get { return _CategoryRemark; }
        }
        #endregion

        #region CategoryContent
        private string _CategoryContent = string.Empty;
        /// <summary>
        /// 分类详细内容
        /// </summary>
        public string CategoryContent
        {
            set { _CategoryContent = value; }
            get { return _CategoryContent; }
        }
        #endregion

        #region CategoryHot
        /// <summary>
        /// Uses the same comma-separated form as Hot on articles. The names differ, so an article
        /// object carries both values without conflict.
        /// </summary>
        private string _CategoryHot = string.Empty;
        /// <summary>
        /// 分类推荐位(逗号分隔)
        /// </summary>
        public string CategoryHot
        {
            set { _CategoryHot = value; }
            get { return _CategoryHot; }
        }
        #endregion

        #region CategoryMetaTitle
        private string _CategoryMetaTitle = string.Empty;
        /// <summary>
        /// 网页标题
        /// </summary>
        public string CategoryMetaTitle
        {
            set { _CategoryMetaTitle = value; }
            get { return _CategoryMetaTitle; }
        }
        #endregion

        #region CategoryMetaKeywords
        private string _CategoryMetaKeywords = string.Empty;
        /// <summary>
        /// 网页关键词
        /// </summary>
        public string CategoryMetaKeywords
        {
            set { _CategoryMetaKeywords = value; }
            get { return _CategoryMetaKeywords; }
        }
        #endregion

        #region CategoryMetaDescription
        private string _CategoryMetaDescription = string.Empty;
        /// <summary>
        /// 网页说明
        /// </summary>
        public string CategoryMetaDescription
        {
            set { _CategoryMetaDescription = value; }
            get { return _CategoryMetaDescription; }
        }
        #endregion

        #region CategorySort
        /// <summary>
        /// Defaults to 0, so categories that are never given a value all share the same sort key.
        /// </summary>
        private int _CategorySort = 0;
        /// <summary>
        /// 排序
        /// </summary>
        public int CategorySort
        {
            set { _CategorySort = value; }
            get { return _CategorySort; }
        }
        #endregion

        #region CategoryOpen
        /// <summary>
        /// Defaults to true, so a new category is shown until it is switched off.
        /// </summary>
        private bool _CategoryOpen = true;
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool CategoryOpen
        {
            set { _CategoryOpen = value; }
            get { return _CategoryOpen; }
        }
        #endregion

        #region UserID
        /// <summary>
        /// Declared on the category class, so articles inherit it too; the default is 0.
        /// </summary>
        private int _UserID = 0;
        /// <summary>
        /// 发布(留言)会员ID，为0时是管理员或游客
        /// </summary>
        public int UserID
        {
            set { _UserID = value; }
            get { return _UserID; }
        }
        #endregion
    }
}
